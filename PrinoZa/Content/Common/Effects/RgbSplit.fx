// RgbSplit: takes the red and the green channel from places shifted by Red and Green (in texture
// coordinates); blue and alpha stay in place.
// Parameters set by the game: Red (float2), Green (float2).
#if OPENGL
#define PS_SHADERMODEL ps_3_0
#else
#define PS_SHADERMODEL ps_4_0_level_9_1
#endif

// The texture SpriteBatch draws (the frame rendered off-screen, or a sprite).
sampler TextureSampler : register(s0);

float2 Red;
float2 Green;

float4 MainPS(float4 position : SV_POSITION, float4 color : COLOR0, float2 texCoord : TEXCOORD0) : COLOR0
{
	float4 pixel = tex2D(TextureSampler, texCoord);
	pixel.r = tex2D(TextureSampler, texCoord + Red).r;
	pixel.g = tex2D(TextureSampler, texCoord + Green).g;
	return pixel * color;
}

technique RgbSplit
{
	pass P0
	{
		PixelShader = compile PS_SHADERMODEL MainPS();
	}
}
