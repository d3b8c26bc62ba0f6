uniform sampler2D Texture;
uniform float m_TU;
uniform float m_TV;
uniform float m_BlurPower;
uniform vec2 m_CenterTexel;
varying vec4 vTexCoord0;

// Radial blur: the average of taps toward m_CenterTexel, spaced by m_BlurPower texels per unit
// of distance from the centre, so the smear grows outward.
void main()
{
	vec2 dir = (m_CenterTexel - vTexCoord0.xy) * vec2(m_TU, m_TV) * m_BlurPower;
	vec4 c = vec4(0.0);
	for (int i = 0; i < 10; i++)
		c += texture2D(Texture, vTexCoord0.xy + dir * float(i));
	gl_FragColor = c / 10.0;
}
