using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace ContentPipeline;

/// <summary>
/// Turns a GLSL 1.10 fragment shader (read by EffectImporter) into a MonoGame OpenGL effect (MGFX),
/// since mgfxc needs Wine. One technique, one pass, pixel shader only: under SpriteBatch.Begin(effect)
/// SpriteBatch's own vertex shader stays bound, with its transform, and feeds the varyings vTexCoord0
/// and vFrontColor. Each "uniform T Name[N];" is a parameter: a sampler2D is a Texture2D parameter on
/// the next texture slot; float, vec2-4 and mat4 (arrays too) take vec4 registers of ps_uniforms_vec4
/// and are copied into a global of the same name at the start of main.
/// </summary>
[ContentProcessor(DisplayName = "GLSL Effect")]
public class GlslEffectProcessor : ContentProcessor<EffectContent, CompiledEffectContent>
{
    public override CompiledEffectContent Process(EffectContent input, ContentProcessorContext context)
    {
        var uniforms = Regex.Matches(input.EffectCode, @"uniform\s+(\w+)\s+(\w+)(?:\[(\d+)\])?\s*;");
        var p = new BinaryWriter(new MemoryStream());
        var samplers = new BinaryWriter(new MemoryStream());
        var cbuffer = new List<(int param, int reg)>();
        var copy = new StringBuilder();
        int regs = 0, slot = 0;
        p.Write(uniforms.Count);
        for (int i = 0; i < uniforms.Count; i++)
        {
            string type = uniforms[i].Groups[1].Value, name = uniforms[i].Groups[2].Value;
            int count = uniforms[i].Groups[3].Success ? int.Parse(uniforms[i].Groups[3].Value) : 0;
            if (type == "sampler2D")
            {
                samplers.Write((byte)0); samplers.Write((byte)slot); samplers.Write((byte)slot++);
                samplers.Write(false); samplers.Write(name); samplers.Write((byte)i);
                Param(p, 3, 7, name, 0, 0, 0);
                continue;
            }
            int rows = type == "mat4" ? 4 : 1, cols = type == "float" ? 1 : type[^1] - '0';
            Param(p, rows == 4 ? 2 : cols > 1 ? 1 : 0, 3, name, rows, cols, count);
            string at = count > 0 ? $"{regs}+i*{rows}" : $"{regs}";
            string value = rows == 4
                ? $"mat4(ps_uniforms_vec4[{at}],ps_uniforms_vec4[{at}+1],ps_uniforms_vec4[{at}+2],ps_uniforms_vec4[{at}+3])"
                : $"ps_uniforms_vec4[{at}]" + (cols < 4 ? "." + "xyz"[..cols] : "");
            copy.Append(count > 0 ? $"for(int i=0;i<{count};i++){name}[i]={value};" : $"{name}={value};");
            cbuffer.Add((i, regs));
            regs += rows * Math.Max(count, 1);
        }
        string glsl = Regex.Replace(input.EffectCode, @"uniform\s+(?!sampler2D)", "");
        glsl = glsl.Insert(glsl.IndexOf('{', glsl.IndexOf("void main()")) + 1, copy.ToString());
        if (regs > 0)
            glsl = $"uniform vec4 ps_uniforms_vec4[{regs}];\n" + glsl;

        var w = new BinaryWriter(new MemoryStream());
        w.Write(regs > 0 ? 1 : 0);
        if (regs > 0)
        {
            w.Write("ps_uniforms_vec4"); w.Write((short)(regs * 16)); w.Write(cbuffer.Count);
            foreach (var (param, reg) in cbuffer) { w.Write(param); w.Write((ushort)(reg * 16)); }
        }
        w.Write(1);
        w.Write(false);
        w.Write(glsl.Length); w.Write(Encoding.ASCII.GetBytes(glsl));
        w.Write((byte)slot); w.Write(((MemoryStream)samplers.BaseStream).ToArray());
        w.Write((byte)(regs > 0 ? 1 : 0)); if (regs > 0) w.Write((byte)0);
        w.Write((byte)0);
        w.Write(((MemoryStream)p.BaseStream).ToArray());
        w.Write(1); w.Write("T"); w.Write(0);
        w.Write(1); w.Write("P"); w.Write(0); w.Write(-1); w.Write(0); w.Write(false); w.Write(false); w.Write(false);
        byte[] body = ((MemoryStream)w.BaseStream).ToArray();

        // The effect key must differ between effects: the device caches effects by it.
        int key = -2128831035;
        foreach (byte b in body) key = (key ^ b) * 16777619;
        var mgfx = new BinaryWriter(new MemoryStream());
        mgfx.Write("MGFX"u8); mgfx.Write((byte)10); mgfx.Write((byte)0); mgfx.Write(key);
        mgfx.Write(body); mgfx.Write("MGFX"u8);
        return new CompiledEffectContent(((MemoryStream)mgfx.BaseStream).ToArray());
    }

    // class: 0 scalar, 1 vector, 2 matrix, 3 object; type: 3 single, 7 Texture2D.
    static void Param(BinaryWriter p, int cls, int type, string name, int rows, int cols, int count)
    {
        p.Write((byte)cls); p.Write((byte)type); p.Write(name); p.Write(""); p.Write(0);
        p.Write((byte)rows); p.Write((byte)cols);
        p.Write(count);
        for (int e = 0; e < count; e++) Param(p, cls, type, "", rows, cols, 0);
        p.Write(0);
        if (count == 0 && type == 3) for (int f = 0; f < rows * cols; f++) p.Write(0f);
    }
}
