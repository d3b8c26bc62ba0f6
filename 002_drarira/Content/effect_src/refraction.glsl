uniform sampler2D Texture;
uniform sampler2D DisplacementTexture;
uniform vec2 DisplacementScroll;
varying vec4 vTexCoord0;
varying vec4 vFrontColor;

// The screen looked up through the scrolling wave texture.
void main()
{
	vec2 d = texture2D(DisplacementTexture, DisplacementScroll + vTexCoord0.xy / 3.0).xy - 0.5;
	gl_FragColor = texture2D(Texture, vTexCoord0.xy + d * 0.2) * vFrontColor;
}
