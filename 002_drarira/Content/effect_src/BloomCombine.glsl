uniform sampler2D Texture;
uniform sampler2D BaseTexture;
uniform float BloomIntensity;
uniform float BaseIntensity;
uniform float BloomSaturation;
uniform float BaseSaturation;
varying vec4 vTexCoord0;

vec4 saturation(vec4 c, float s)
{
	return mix(vec4(dot(c.rgb, vec3(0.3, 0.59, 0.11))), c, s);
}

// The blurred bloom (drawn texture) over the scene (BaseTexture); the scene is darkened where
// the bloom is bright so that it does not burn out.
void main()
{
	vec4 bloom = saturation(texture2D(Texture, vTexCoord0.xy), BloomSaturation) * BloomIntensity;
	vec4 base = saturation(texture2D(BaseTexture, vTexCoord0.xy), BaseSaturation) * BaseIntensity;
	gl_FragColor = base * (1.0 - clamp(bloom, 0.0, 1.0)) + bloom;
}
