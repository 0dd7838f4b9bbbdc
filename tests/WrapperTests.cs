using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Security.Tests
{
    public class WrapperTests
    {
        /// <summary>
        /// same.txt's CRC is listed without leading zeros and must still match the local file, or
        /// the update would fetch it and fail.
        /// </summary>
        private const string List = "{\"Files\": [{\"Name\": \"missing.txt\", \"CRC32\": \"1c3c2ca5\"}, {\"Name\": \"changed.txt\", \"CRC32\": \"f55058c7\"}, {\"Name\": \"same.txt\", \"CRC32\": \"b3dfd8\"}]}";

        [Fact]
        public void Update_fetches_the_missing_and_changed_files_and_closes()
        {
            string served = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(served, "files.json"), List);
            File.WriteAllText(Path.Combine(served, "missing.txt"), "missing file\n");
            File.WriteAllText(Path.Combine(served, "changed.txt"), "new content\n");
            // same.txt is not served: fetching it would fail. Its CRC-32 is 00b3dfd8.
            string local = Path.GetFullPath("files");
            if (Directory.Exists(local)) Directory.Delete(local, true);
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(local, "changed.txt"), "old content\n");
            File.WriteAllText(Path.Combine(local, "same.txt"), "same 52\n");

            using (new StandInServer(files: served))
            {
                var window = new Wrapper();
                string[] shown = null;
                // Values are read while the window closes, because it disposes itself afterwards.
                window.FormClosing += (sender, e) => shown = new[] { "progressBarCurrentFile", "progressBarTotal" }
                    .Select(name => Ui.Get<ProgressBar>(window, name).Value.ToString())
                    .Concat(new[] { "lblFile", "lblStatus" }.Select(name => Ui.Get<Label>(window, name).Text)).ToArray();
                Ui.Show(window);
                Ui.Until(() => window.IsDisposed);

                // Both bars end at 100, lblFile keeps the last listed name, and lblStatus shows
                // its starting text.
                Assert.Equal(new[] { "100", "100", "same.txt", "正在检查更新" }, shown);
                Assert.Equal("missing file\n", File.ReadAllText(Path.Combine(local, "missing.txt")));
                Assert.Equal("new content\n", File.ReadAllText(Path.Combine(local, "changed.txt")));
                Assert.Equal("same 52\n", File.ReadAllText(Path.Combine(local, "same.txt")));
            }
        }

        [Fact]
        public void An_unreachable_list_shows_in_the_status_until_cancel_closes_the_window()
        {
            using (var window = new Wrapper())
            {
                var status = Ui.Get<Label>(window, "lblStatus");
                Ui.Show(window);
                // With no server the list fetch fails, and the window stays open showing this
                // until Cancel closes it.
                Ui.Until(() => status.Text != "正在检查更新");
                Assert.False(window.IsDisposed);
                Ui.Get<Button>(window, "btnCancel").PerformClick();
                Assert.True(window.IsDisposed);
            }
        }

        [Fact]
        public void Dragging_moves_the_borderless_window_with_the_pointer()
        {
            using (var window = new Wrapper())
            {
                Ui.Show(window);
                Ui.Call(window, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
                Ui.Call(window, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 20, 0));
                Point expected = Control.MousePosition;
                // The window moves so that the point grabbed at (10, 20) stays under the pointer.
                expected.Offset(-10, -20);
                Assert.Equal(expected, window.Location);
                Ui.Call(window, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
                window.Location = Point.Empty;
                // After mouse up, moving the pointer no longer drags the window.
                Ui.Call(window, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 20, 0));
                Assert.Equal(Point.Empty, window.Location);
            }
        }

        [Fact]
        public void The_CRC32_class_gives_the_check_value()
        {
            byte[] hash = new Wrapper.RulesPrototypeExporter().ComputeHash(Encoding.ASCII.GetBytes("123456789"));
            // CBF43926 is the standard CRC-32 check value for "123456789", returned most
            // significant byte first.
            Assert.Equal(new byte[] { 0xCB, 0xF4, 0x39, 0x26 }, hash);
        }
    }
}
