using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

public partial class Wrapper : Form
{
  private Label lblStatus;
  private Label lblSpeed;
  private Label lblFile;
  private Label lblTimeRemaining;
  private ProgressBar progressBarCurrentFile;
  private ProgressBar progressBarTotal;
  private Button btnCancel;
  private CheckBox chkRestart;
  private Point mouseOffset;
  private bool isMouseDown;
  private HttpClient httpClient;
  private string dataUrl;
  private string localPath;
  private int totalFiles;
  private int downloadedFiles;
  private Stopwatch stopwatch;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public Wrapper() => this.InitializeComponent();

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateProgress(int currentFileProgress, int totalProgress, string fileName, string speed, string timeRemaining)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseDown(object sender, MouseEventArgs e)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseMove(object sender, MouseEventArgs e)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private string GetCRC32(string path)
  {
    // A missing or locked file throws here; nothing is caught.
    using (FileStream inputStream = File.OpenRead(path))
    using (RulesPrototypeExporter crc = new RulesPrototypeExporter())
    {
      byte[] hashBytes = crc.ComputeHash((Stream) inputStream);
      uint crc32 = (uint) (hashBytes[0] << 24 | hashBytes[1] << 16 | hashBytes[2] << 8 | hashBytes[3]);
      // Lowercase hex without leading zeros, e.g. 0x0000ABCD gives "abcd", so a listed checksum
      // must use the same form to match.
      return Convert.ToString((long) crc32, 16);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseUp(object sender, MouseEventArgs e)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void RestartApplication() => Application.Restart();

  public class Producer
  {
    private Wrapper.CustomerWatcherProperty[] files;

    public Wrapper.CustomerWatcherProperty[] Files
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.files;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.files = value;
    }
  }

  public class CustomerWatcherProperty
  {
    private string name;
    private string crc32;

    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.name;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.name = value;
    }

    public string CRC32
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.crc32;
      [MethodImpl(MethodImplOptions.NoInlining)] set => this.crc32 = value;
    }
  }

  public class RulesPrototypeExporter : HashAlgorithm
  {
    /// <summary>
    /// 0xEDB88320, the bit-reflected CRC-32 polynomial; it pairs with the right shifts below, so
    /// each byte is processed low bit first.
    /// </summary>
    private const uint Polynomial = 3988292384;
    private readonly uint[] table;
    private uint hash;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RulesPrototypeExporter()
    {
      // One entry per byte value, each the result of eight shift steps, so HashCore handles a
      // whole byte per lookup.
      this.table = new uint[256];
      for (uint i = 0; i < 256; i++)
      {
        uint entry = i;
        for (int bit = 0; bit < 8; bit++)
          entry = (entry & 1) != 0 ? (entry >> 1) ^ Polynomial : entry >> 1;
        this.table[i] = entry;
      }
      // HashCore needs the 0xFFFFFFFF start value before the first block.
      this.Initialize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Initialize() => this.hash = uint.MaxValue;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void HashCore(byte[] array, int offset, int count)
    {
      for (int i = offset; i < offset + count; i++)
        this.hash = (this.hash >> 8) ^ this.table[(this.hash ^ array[i]) & 0xFF];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override byte[] HashFinal()
    {
      // The final inversion undoes the all-ones start value; empty input yields 0, which GetCRC32
      // renders as "0".
      uint result = ~this.hash;
      // Most significant byte first; GetCRC32 reassembles the value in this same order.
      return new byte[] { (byte) (result >> 24), (byte) (result >> 16), (byte) (result >> 8), (byte) result };
    }

    public override int HashSize
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => 32;
    }
  }
}
