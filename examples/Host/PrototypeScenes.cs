// Placeholder: the prototype scenes are being written.
using System.IO;

public class RunnerScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class PiecesScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class ButtonScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class BoardScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class HatGuyScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class DebugLogScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}

public class MiscScene : Scene
{
    public override void Build()
    {
    }

    public override void Dump(TextWriter w)
    {
    }
}
