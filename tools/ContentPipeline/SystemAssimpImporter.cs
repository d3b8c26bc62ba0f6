using System.Runtime.InteropServices;
using Assimp.Unmanaged;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

namespace ContentPipeline;

/// <summary>
/// MonoGame's FbxImporter (for .obj too) on Debian's libassimp5, since the libassimp bundled with
/// mgcb 3.8.3 needs glibc 2.38.
/// </summary>
[ContentImporter(".obj", ".fbx", DisplayName = "Fbx Importer - system Assimp", DefaultProcessor = "ModelProcessor")]
public class SystemAssimpImporter : FbxImporter
{
    public override NodeContent Import(string filename, ContentImporterContext context)
    {
        string arch = RuntimeInformation.ProcessArchitecture == Architecture.Arm64 ? "aarch64" : "x86_64";
        AssimpLibrary.Instance.LoadLibrary($"/usr/lib/{arch}-linux-gnu/libassimp.so.5");
        return base.Import(filename, context);
    }
}
