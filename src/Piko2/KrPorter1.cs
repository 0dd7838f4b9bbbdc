using System.Windows.Forms;

namespace Piko2
{
    /// <summary>
    /// Opened modally by ItemCodeState's fifth button, with an empty title.
    /// </summary>
    public sealed class KrPorter1 : Form
    {
    }
}
