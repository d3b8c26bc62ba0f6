uniform sampler2D Texture;
uniform float BloomThreshold;
varying vec4 vTexCoord0;

// Keeps only what is brighter than the threshold, rescaled to 0..1.
void main()
{
	vec4 c = texture2D(Texture, vTexCoord0.xy);
	gl_FragColor = clamp((c - BloomThreshold) / (1.0 - BloomThreshold), 0.0, 1.0);
}
