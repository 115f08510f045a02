// Displacement: shifts the whole picture by Offset, in texture coordinates (a shake).
// Parameter set by the game: Offset (float2).
#if OPENGL
#define PS_SHADERMODEL ps_3_0
#else
#define PS_SHADERMODEL ps_4_0_level_9_1
#endif

// The texture SpriteBatch draws (the frame rendered off-screen, or a sprite).
sampler TextureSampler : register(s0);

float2 Offset;

float4 MainPS(float4 position : SV_POSITION, float4 color : COLOR0, float2 texCoord : TEXCOORD0) : COLOR0
{
	return tex2D(TextureSampler, texCoord + Offset) * color;
}

technique Displacement
{
	pass P0
	{
		PixelShader = compile PS_SHADERMODEL MainPS();
	}
}
