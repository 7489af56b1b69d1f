// Placeholder: the GameScene is being written.
using System.IO;

public class GameScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}
