// Colorize: tints the picture with Color by its brightness. Luma holds the weights of red, green
// and blue in the brightness; Interpolation blends from the picture (0) to the tint (1).
// Parameters set by the game: Color (float3), Luma (float3), Interpolation (float).
#if OPENGL
#define PS_SHADERMODEL ps_3_0
#else
#define PS_SHADERMODEL ps_4_0_level_9_1
#endif

// The texture SpriteBatch draws (the frame rendered off-screen, or a sprite).
sampler TextureSampler : register(s0);

float3 Color;
float3 Luma;
float Interpolation;

float4 MainPS(float4 position : SV_POSITION, float4 color : COLOR0, float2 texCoord : TEXCOORD0) : COLOR0
{
	float4 pixel = tex2D(TextureSampler, texCoord) * color;
	float brightness = dot(pixel.rgb, Luma);
	float3 tinted = Color * brightness;
	return float4(lerp(pixel.rgb, tinted, Interpolation), pixel.a);
}

technique Colorize
{
	pass P0
	{
		PixelShader = compile PS_SHADERMODEL MainPS();
	}
}
