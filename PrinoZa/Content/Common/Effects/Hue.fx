// Hue: turns the hue of the picture round the colour wheel; Interpolation 0..1 is one full turn.
// Parameter set by the game: Interpolation (float).
#if OPENGL
#define PS_SHADERMODEL ps_3_0
#else
#define PS_SHADERMODEL ps_4_0_level_9_1
#endif

// The texture SpriteBatch draws (the frame rendered off-screen, or a sprite).
sampler TextureSampler : register(s0);

float Interpolation;

float4 MainPS(float4 position : SV_POSITION, float4 color : COLOR0, float2 texCoord : TEXCOORD0) : COLOR0
{
	float4 pixel = tex2D(TextureSampler, texCoord) * color;
	// Rotation of the colour about the grey axis (1, 1, 1) by the angle.
	float angle = Interpolation * 6.2831853;
	float c = cos(angle);
	float s = sin(angle);
	float3 k = float3(0.57735027, 0.57735027, 0.57735027);
	float3 rgb = pixel.rgb * c + cross(k, pixel.rgb) * s + k * dot(k, pixel.rgb) * (1.0 - c);
	return float4(rgb, pixel.a);
}

technique Hue
{
	pass P0
	{
		PixelShader = compile PS_SHADERMODEL MainPS();
	}
}
