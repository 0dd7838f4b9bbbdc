using System;
using System.Windows.Forms;
using Piko2;

internal static class Program
{
  /// <summary>
  /// Runs ItemCodeState, or Wrapper when the first argument is "update".
  /// </summary>
  [STAThread]
  private static void Main(string[] args)
  {
    Application.EnableVisualStyles();
    ReponseCodeState.CreateInstance();
    if (args.Length > 0 && args[0] == "update")
      Application.Run(new Wrapper());
    else
      Application.Run(new ItemCodeState());
  }
}
