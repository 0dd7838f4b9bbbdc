using System.Windows.Forms;

/// <summary>
/// The types of Prototype's fields. Nothing calls a member of them.
/// </summary>
public sealed class Struct
{
}

public sealed class WrapperOrderService : Form
{
}

public sealed class ComposerWatcherProperty : Form
{
}

public sealed class BridgePrototypeExporter
{
}

public sealed class Account
{
}
