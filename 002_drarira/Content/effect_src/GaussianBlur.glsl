uniform sampler2D Texture;
uniform float SampleWeights[15];
uniform vec2 SampleOffsets[15];
varying vec4 vTexCoord0;

// One direction of the separable blur: the weights and offsets come from BloomPostEffect.
void main()
{
	vec4 c = vec4(0.0);
	for (int i = 0; i < 15; i++)
		c += texture2D(Texture, vTexCoord0.xy + SampleOffsets[i]) * SampleWeights[i];
	gl_FragColor = c;
}
