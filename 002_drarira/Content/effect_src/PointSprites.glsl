uniform sampler2D SpriteTexture;
uniform mat4 WVPMatrix;
uniform vec4 color;
varying vec4 vTexCoord0;
varying vec4 vFrontColor;

// The particle texture tinted by color.rgb (its w is 0), keeping the texture's alpha.
void main()
{
	vec4 t = texture2D(SpriteTexture, vTexCoord0.xy);
	gl_FragColor = vec4(t.rgb * color.rgb, t.a) * vFrontColor;
}
