// Effect of the renderer (shader model 3.0). The field quad spans -1..1 on its longer side, the
// shorter side scaled by the aspect ratio ratio2D; texture coordinates run 0..1 over the field.
// Data values (velocity magnitude, pressure, vorticity) lie in 0..1 in the red, green and blue
// channels; an "according to" code of -1 means a fixed colour or size.

float4x4 xViewProjectionM;
float4x4 viewRotationM;
float ratio2D = 1;

texture texData16;
texture texData32F;
texture texStreamvector;
texture texWhiteNoise;
texture texLic;
texture texTransferBg;
texture texTransferArrows;
texture texTransferStreamlines;

int backgroundType = 0;
float stepSize = 5000;
float stepCount = 125;
float licPosition = 0;
float licOpacity = 0.5;
float4 arrowPos;
float arrowSize = 1;
float4 arrowFixedColor = float4(0.68, 0.85, 0.9, 0.8);
int arrowColorAccordingTo = -1;
int arrowSizeAccordingTo = -1;
float4 streamlineFixedColor = float4(0.56, 0.93, 0.56, 0.8);
int streamlineColorAccordingTo = -1;

sampler data16Sampler = sampler_state { Texture = <texData16>; MinFilter = Linear; MagFilter = Linear; AddressU = Clamp; AddressV = Clamp; };
sampler data32FSampler = sampler_state { Texture = <texData32F>; MinFilter = Point; MagFilter = Point; AddressU = Clamp; AddressV = Clamp; };
sampler streamvectorSampler = sampler_state { Texture = <texStreamvector>; MinFilter = Point; MagFilter = Point; AddressU = Clamp; AddressV = Clamp; };
sampler whiteNoiseSampler = sampler_state { Texture = <texWhiteNoise>; MinFilter = Point; MagFilter = Point; AddressU = Wrap; AddressV = Wrap; };
sampler licSampler = sampler_state { Texture = <texLic>; MinFilter = Linear; MagFilter = Linear; AddressU = Clamp; AddressV = Clamp; };
sampler transferBgSampler = sampler_state { Texture = <texTransferBg>; MinFilter = Linear; MagFilter = Linear; AddressU = Clamp; AddressV = Clamp; };
sampler transferArrowsSampler = sampler_state { Texture = <texTransferArrows>; MinFilter = Linear; MagFilter = Linear; AddressU = Clamp; AddressV = Clamp; };
sampler transferStreamlinesSampler = sampler_state { Texture = <texTransferStreamlines>; MinFilter = Linear; MagFilter = Linear; AddressU = Clamp; AddressV = Clamp; };

struct TexturedOut
{
    float4 position : POSITION;
    float2 uv : TEXCOORD0;
};

struct ColoredOut
{
    float4 position : POSITION;
    float4 color : COLOR0;
    float2 uv : TEXCOORD0;
    float value : TEXCOORD1;
};

// The channel of a data texel that an attribute code picks.
float Channel(float4 data, int attribute)
{
    return attribute == 0 ? data.r : (attribute == 1 ? data.g : data.b);
}

// Half the field quad's extent along x and y.
float2 FieldExtent()
{
    return ratio2D < 1 ? float2(ratio2D, 1) : float2(1, 1 / ratio2D);
}

float4 ToScreen(float3 position)
{
    return mul(mul(float4(position, 1), viewRotationM), xViewProjectionM);
}

TexturedOut FieldVS(float3 position : POSITION, float2 uv : TEXCOORD0)
{
    TexturedOut output;
    output.position = ToScreen(position);
    output.uv = uv;
    return output;
}

float4 BackgroundPS(TexturedOut input) : COLOR0
{
    float value = Channel(tex2D(data16Sampler, input.uv), backgroundType);
    return tex2D(transferBgSampler, float2(value, 0.5));
}

// Fills the whole render target in field coordinates, without the view.
TexturedOut LicGenerationVS(float3 position : POSITION, float2 uv : TEXCOORD0)
{
    TexturedOut output;
    output.position = float4(position.xy, 0, 1);
    output.uv = uv;
    return output;
}

// Convolves the white noise along the stream vectors with a box kernel of stepCount steps of
// 1/stepSize, shifted forward by licPosition steps.
float4 LicGenerationPS(TexturedOut input) : COLOR0
{
    float sum = 0;
    float count = 0;
    for (int direction = -1; direction <= 1; direction += 2)
    {
        float2 p = input.uv;
        float steps = stepCount / 2 + direction * licPosition;
        [loop] for (int i = 0; i < 512; i++)
        {
            if (i >= steps)
                break;
            sum += tex2Dlod(whiteNoiseSampler, float4(p, 0, 0)).r;
            count += 1;
            float2 v = tex2Dlod(streamvectorSampler, float4(p, 0, 0)).xy;
            if (length(v) == 0)
                break;
            p += direction * normalize(v) / stepSize;
        }
    }
    float intensity = count > 0 ? sum / count : tex2D(whiteNoiseSampler, input.uv).r;
    return float4(intensity, intensity, intensity, 1);
}

float4 LicPS(TexturedOut input) : COLOR0
{
    return float4(tex2D(licSampler, input.uv).rgb, licOpacity);
}

// Places the arrow geometry at arrowPos (given as (y, x) in field coordinates), turned along the
// flow and sized by arrowSize and, unless arrowSizeAccordingTo is -1, by the data.
ColoredOut ArrowsVS(float3 position : POSITION, float4 color : COLOR0)
{
    ColoredOut output;
    float2 uv = arrowPos.yx;
    float4 data = tex2Dlod(data32FSampler, float4(uv, 0, 0));
    float2 v = tex2Dlod(streamvectorSampler, float4(uv, 0, 0)).xy;
    float angle = atan2(v.y, v.x);
    float size = arrowSize * (arrowSizeAccordingTo == -1 ? 1 : Channel(data, arrowSizeAccordingTo));
    float2 turned = float2(position.x * cos(angle) - position.y * sin(angle),
                           position.x * sin(angle) + position.y * cos(angle)) * size;
    output.position = ToScreen(float3((uv * 2 - 1) * FieldExtent() + turned, 0));
    output.color = arrowColorAccordingTo == -1 ? arrowFixedColor : color;
    output.uv = uv;
    output.value = arrowColorAccordingTo == -1 ? 0 : Channel(data, arrowColorAccordingTo);
    return output;
}

float4 ArrowsPS(ColoredOut input) : COLOR0
{
    return arrowColorAccordingTo == -1 ? input.color : tex2D(transferArrowsSampler, float2(input.value, 0.5));
}

// Streamline vertices lie in field space; their alpha carries the texture coefficient.
ColoredOut StreamlinesVS(float3 position : POSITION, float4 color : COLOR0)
{
    ColoredOut output;
    output.position = ToScreen(position);
    output.color = color;
    output.uv = position.xy / FieldExtent() * 0.5 + 0.5;
    output.value = 0;
    return output;
}

float4 StreamlinesPS(ColoredOut input) : COLOR0
{
    float4 color = streamlineColorAccordingTo == -1 ? streamlineFixedColor :
        tex2D(transferStreamlinesSampler, float2(Channel(tex2D(data16Sampler, input.uv), streamlineColorAccordingTo), 0.5));
    return float4(color.rgb, color.a * input.color.a);
}

technique Background
{
    pass P0
    {
        VertexShader = compile vs_3_0 FieldVS();
        PixelShader = compile ps_3_0 BackgroundPS();
    }
}

technique LicGeneration
{
    pass P0
    {
        AlphaBlendEnable = false;
        VertexShader = compile vs_3_0 LicGenerationVS();
        PixelShader = compile ps_3_0 LicGenerationPS();
    }
}

technique Lic
{
    pass P0
    {
        VertexShader = compile vs_3_0 FieldVS();
        PixelShader = compile ps_3_0 LicPS();
    }
}

technique Arrows
{
    pass P0
    {
        VertexShader = compile vs_3_0 ArrowsVS();
        PixelShader = compile ps_3_0 ArrowsPS();
    }
}

technique Streamlines
{
    pass P0
    {
        VertexShader = compile vs_3_0 StreamlinesVS();
        PixelShader = compile ps_3_0 StreamlinesPS();
    }
}
