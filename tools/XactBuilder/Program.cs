// Writes the XACT files MonoGame reads (global settings .xgs, wave banks .xwb, sound bank .xsb)
// from a cue list of "name bank category" lines: each cue a simple sound with a silent 16-bit PCM
// wave of its own in All_<bank>.xwb. Usage: XactBuilder cues.txt outDir
using System.Text;

// Parses the cue list, then writes the global settings, one wave bank per distinct bank, and the
// sound bank, in that order. Every offset is computed up front from the counts, so the bytes each
// writer emits must match those sums exactly.
var cues = File.ReadLines(args[0]).Where(l => l.Trim() != "" && l[0] != '#').Select(l => l.Split(' ')).ToList();
// Banks and categories keep first-appearance order, and the sound bank later refers to them by
// their index in these lists.
var banks = cues.Select(c => c[1]).Distinct().ToList();
var cats = cues.Select(c => c[2]).Distinct().ToList();
Directory.CreateDirectory(args[1]);

Save("veldaria.xgs", w =>
{
    w.Write("XGSF"u8); w.Write((short)0); w.Write((short)42); w.Write(new byte[11]);
    w.Write((short)cats.Count); w.Write(new byte[12]);
    // The 77 is the header size: 4+2+2+11+2+12+4+20+4+16 bytes. Category entries are 10 bytes each
    // (1+7+1+1), so the name table starts at 77+10·count.
    w.Write(77); w.Write(new byte[20]); w.Write(77 + 10 * cats.Count); w.Write(new byte[16]);
    foreach (var c in cats)
    {
        w.Write((byte)0xFF); w.Write(new byte[7]); w.Write((byte)0xB4); w.Write((byte)2); // no limit, 0 dB, public
    }
    foreach (var c in cats) Name(w, c, c.Length + 1);
});

foreach (var b in banks)
    Save("All_" + b + ".xwb", w =>
    {
        var list = cues.Where(c => c[1] == b).ToList();
        // "se" waves get 2205 samples and other banks 22050, so at 22050 Hz that is 0.1 s or 1 s.
        // The data starts after the 136-byte header and the 24-byte entries.
        int samples = b == "se" ? 2205 : 22050, data = 136 + 24 * list.Count;
        w.Write("WBND"u8); w.Write(46); w.Write(44);
        // The first segment starts at 52, which is 12 bytes of header plus five 8-byte
        // offset/length pairs. It holds the 84-byte bank data (4+4+64+4+4+4), so the entries begin
        // at 136.
        foreach (var (o, n) in new[] { (52, 84), (136, 24 * list.Count), (0, 0), (0, 0), (data, 2 * samples * list.Count) })
        {
            w.Write(o); w.Write(n);
        }
        // Name does not truncate, so "All_"+bank must fit in 64 bytes or every later offset is
        // off.
        w.Write(0); w.Write(list.Count); Name(w, "All_" + b, 64); w.Write(24); w.Write(64); w.Write(4);
        for (int i = 0; i < list.Count; i++)
        {
            w.Write(samples << 4); w.Write(1 << 2 | 22050 << 5 | 2 << 23 | 1 << 31); // PCM, mono, 22050 Hz, 16-bit
            w.Write(2 * samples * i); w.Write(2 * samples); w.Write(0L);
        }
        w.Write(new byte[2 * samples * list.Count]);
    });

Save("All.xsb", w =>
{
    var names = string.Concat(cues.Select(c => c[0] + "\0"));
    // The header takes 74 bytes, followed by 64-byte bank names and the nul-separated cue names.
    // That puts the 5-byte cue entries at cueAt and the 12-byte sound entries at cueAt+5·cues.
    int cueAt = 74 + 64 * banks.Count + names.Length;
    w.Write("SDBK"u8); w.Write((short)0); w.Write((short)43); w.Write(new byte[11]);
    w.Write((short)cues.Count); w.Write(0); w.Write((short)cues.Count); w.Write((byte)banks.Count);
    w.Write((short)cues.Count); w.Write((short)names.Length); w.Write((short)0);
    w.Write(cueAt); w.Write(0); w.Write(cueAt - names.Length); w.Write(0L); w.Write(0);
    w.Write(74); w.Write(0L); w.Write(cueAt + 5 * cues.Count);
    foreach (var b in banks) Name(w, "All_" + b, 64);
    Name(w, names, names.Length);
    for (int i = 0; i < cues.Count; i++)
    {
        w.Write((byte)4); w.Write(cueAt + 5 * cues.Count + 12 * i);
    }
    foreach (var c in cues)
    {
        w.Write((byte)0); w.Write((short)cats.IndexOf(c[2])); w.Write((byte)0xB4); w.Write(new byte[5]); // 0 dB, pitch 0
        // This is the cue's position among cues of the same bank, the same filtering and order
        // used to lay out that bank's waves.
        w.Write((short)cues.Where(d => d[1] == c[1]).ToList().IndexOf(c)); w.Write((byte)banks.IndexOf(c[1]));
    }
});

// Pads with nul bytes up to size. A longer string is written whole.
void Name(BinaryWriter w, string s, int size) => w.Write(Encoding.ASCII.GetBytes(s.PadRight(size, '\0')));

void Save(string file, Action<BinaryWriter> body)
{
    using var w = new BinaryWriter(File.Create(Path.Combine(args[1], file)));
    body(w);
}
