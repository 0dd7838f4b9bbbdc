/*
 * Keeps a local folder in step with a remote JSON list of file names and CRC-32 checksums, showing
 * progress in a window the user can drag by its body. On load, the list is fetched from dataUrl,
 * and each file that is missing or whose checksum differs is downloaded into localPath, with
 * per-file and overall progress bars updated as bytes arrive. The nested Producer and
 * CustomerWatcherProperty classes give the list's JSON shape, and RulesPrototypeExporter computes
 * the checksum that GetCRC32 compares against. After the loop the app restarts if anything was
 * replaced and the restart box is checked, or else closes.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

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
  /// <summary>
  /// Negated point where the drag began inside the form, added to the cursor's screen position to
  /// place the form.
  /// </summary>
  private Point mouseOffset;
  private bool isMouseDown;
  private HttpClient httpClient;
  private string dataUrl;
  private string localPath;
  /// <summary>
  /// totalFiles is the list length, and downloadedFiles counts the entries finished so far; their
  /// ratio drives the overall bar.
  /// </summary>
  private int totalFiles;
  private int downloadedFiles;
  private Stopwatch stopwatch;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public Wrapper() => this.InitializeComponent();

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateProgress(int currentFileProgress, int totalProgress, string fileName, string speed, string timeRemaining)
  {
    this.progressBarCurrentFile.Value = currentFileProgress;
    this.progressBarTotal.Value = totalProgress;
    this.lblFile.Text = fileName;
    this.lblSpeed.Text = speed;
    this.lblTimeRemaining.Text = timeRemaining;
  }

  /// <summary>
  /// Brings each listed file in localPath up to date, then restarts or closes. Any failure, such as
  /// a list that can't be had, stays in lblStatus with the window open.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private async void Wrapper_Load(object sender, EventArgs e)
  {
    this.dataUrl = ConfigurationManager.AppSettings["dataUrl"];
    this.localPath = ConfigurationManager.AppSettings["localPath"];
    this.httpClient = new HttpClient();
    this.stopwatch = new Stopwatch();
    // Set once any file is rewritten, so an up-to-date folder never triggers a restart.
    bool replaced = false;
    try
    {
      Wrapper.Producer producer = JsonConvert.DeserializeObject<Wrapper.Producer>(await this.httpClient.GetStringAsync(this.dataUrl));
      // A list whose JSON has no Files array leaves this null, and the resulting exception lands
      // in the catch below; an empty array skips the loop, so no division by zero occurs.
      this.totalFiles = producer.Files.Length;
      Directory.CreateDirectory(this.localPath);
      foreach (Wrapper.CustomerWatcherProperty file in producer.Files)
      {
        string path = Path.Combine(this.localPath, file.Name);
        // The checksum is only computed for files that exist. It matches only if the list stores
        // lowercase hex without leading zeros, since that is the form GetCRC32 returns.
        if (!File.Exists(path) || this.GetCRC32(path) != file.CRC32)
        {
          await this.DownloadFile(file.Name, path);
          replaced = true;
        }
        this.downloadedFiles++;
        // With 3 files, the second finishing gives 2 * 100 / 3 = 66 on the overall bar.
        this.UpdateProgress(100, this.downloadedFiles * 100 / this.totalFiles, file.Name, this.lblSpeed.Text, this.lblTimeRemaining.Text);
      }
    }
    catch (Exception ex)
    {
      this.lblStatus.Text = ex.Message;
      return;
    }
    if (this.chkRestart.Checked && replaced)
      this.RestartApplication();
    else
      this.Close();
  }

  /// <summary>
  /// Fetches the file of that name beside the list into path, showing its progress as it comes.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private async Task DownloadFile(string name, string path)
  {
    this.stopwatch.Restart();
    // The name is resolved relative to dataUrl, so it replaces the last path segment. Reading from
    // the headers lets progress begin before the body has fully arrived.
    using (HttpResponseMessage response = await this.httpClient.GetAsync(new Uri(new Uri(this.dataUrl), name), HttpCompletionOption.ResponseHeadersRead))
    using (Stream source = await response.EnsureSuccessStatusCode().Content.ReadAsStreamAsync())
    using (FileStream target = File.Create(path))
    {
      // Without a Content-Length, the file bar jumps straight to 100.
      long length = response.Content.Headers.ContentLength ?? 0;
      long read = 0;
      byte[] buffer = new byte[8192];
      int count;
      while ((count = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
      {
        await target.WriteAsync(buffer, 0, count);
        read += count;
        // The floor on elapsed time avoids dividing by zero on the first chunk. For example, 2048
        // bytes in 0.5 s gives 4096 B/s, shown as "4.0 KB/s".
        double speed = read / Math.Max(this.stopwatch.Elapsed.TotalSeconds, 0.001);
        // The overall bar uses the count before this file, so it only advances once the file is
        // done.
        this.UpdateProgress(length > 0 ? (int) (read * 100 / length) : 100, this.downloadedFiles * 100 / this.totalFiles, name, $"{speed / 1024:F1} KB/s", $"{(length - read) / speed:F0} s");
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void btnCancel_Click(object sender, EventArgs e)
  {
    // Disposing the client cancels any request still in flight.
    this.httpClient.Dispose();
    this.Close();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseDown(object sender, MouseEventArgs e)
  {
    // Clicking at (10,5) inside the form stores (-10,-5).
    this.mouseOffset = new Point(-e.X, -e.Y);
    this.isMouseDown = true;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseMove(object sender, MouseEventArgs e)
  {
    if (!this.isMouseDown)
      return;
    Point position = Control.MousePosition;
    // With the cursor at (300,200), the form moves to (290,195), which keeps the grabbed point
    // under the cursor.
    position.Offset(this.mouseOffset);
    this.Location = position;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private string GetCRC32(string path)
  {
    using (FileStream inputStream = File.OpenRead(path))
    using (RulesPrototypeExporter crc = new RulesPrototypeExporter())
    {
      byte[] hashBytes = crc.ComputeHash(inputStream);
      // Reassembles the four big-endian bytes from HashFinal into one value.
      uint crc32 = (uint) (hashBytes[0] << 24 | hashBytes[1] << 16 | hashBytes[2] << 8 | hashBytes[3]);
      return Convert.ToString(crc32, 16);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Form_MouseUp(object sender, MouseEventArgs e)
  {
    this.isMouseDown = false;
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
    /// The bit-reflected CRC-32 polynomial; it pairs with the right shifts below, so each byte is
    /// processed low bit first.
    /// </summary>
    private const uint Polynomial = 0xEDB88320;
    private readonly uint[] table;
    private uint hash;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RulesPrototypeExporter()
    {
      this.table = new uint[256];
      // Each of the 256 entries is its byte value run through eight shift-and-xor rounds, so
      // HashCore can handle a whole byte per lookup.
      for (uint i = 0; i < 256; i++)
      {
        uint entry = i;
        for (int bit = 0; bit < 8; bit++)
          entry = (entry & 1) != 0 ? (entry >> 1) ^ Polynomial : entry >> 1;
        this.table[i] = entry;
      }
      // Starting the register at all ones is the CRC-32 convention, and HashFinal inverts it
      // again.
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
      uint result = ~this.hash;
      return new byte[] { (byte) (result >> 24), (byte) (result >> 16), (byte) (result >> 8), (byte) result };
    }

    public override int HashSize
    {
      // 32 bits, matching the four bytes HashFinal returns.
      [MethodImpl(MethodImplOptions.NoInlining)] get => 32;
    }
  }
}
