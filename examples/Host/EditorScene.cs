// Placeholder: the EditorScene is being written.
using System.IO;

public class EditorScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}
