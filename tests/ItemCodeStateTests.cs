using System.IO;
using System.Linq;
using System.Windows.Forms;
using Piko2;
using Sunny.UI;
using Xunit;

namespace Security.Tests
{
    public class ItemCodeStateTests
    {
        /// <summary>
        /// The trailing space separates the path from the JSON body in each logged line.
        /// </summary>
        private const string ResetMsg = "/func/func/auth/func_inter_reset_msg ";

        /// <summary>ItemCodeState as the start creates it, once its three requests are answered.</summary>
        private static ItemCodeState Open()
        {
            // Created afresh because another test may have disposed the singleton, leaving
            // GetInstance null.
            ReponseCodeState.CreateInstance();
            var window = new ItemCodeState();
            Ui.Show(window);
            // Waits until both the mode grid and the process grid hold three rows, so every test
            // starts from the loaded lists.
            Ui.Until(() => Column(window, "uiDataGridView1", 1).Length == 3 && Column(window, "uiDataGridView3", 0).Length == 3);
            return window;
        }

        private static string[] Column(ItemCodeState window, string grid, int column) =>
            Ui.Get<UIDataGridView>(window, grid).Rows.Cast<DataGridViewRow>().Select(row => row.Cells[column].Value?.ToString()).ToArray();

        /// <summary>
        /// Waits for one more modal than before, then requires the newest one to be the expected
        /// box.
        /// </summary>
        private static void Click(ItemCodeState window, string button, string box)
        {
            int before = Ui.Modals.Count;
            Ui.Get<UISymbolButton>(window, button).PerformClick();
            Ui.Until(() => Ui.Modals.Count > before);
            Assert.Equal(box, Ui.Modals.Last());
        }

        [Fact]
        public void Opening_shows_the_program_its_modes_and_its_processes()
        {
            using (new StandInServer())
            using (var window = Open())
            {
                var processes = Ui.Get<UIDataGridView>(window, "uiDataGridView3");
                // After loading, the second process row ends up current.
                Ui.Until(() => processes.CurrentCell?.RowIndex == 1);
                Assert.Equal("SF1001", Ui.Get<UITextBox>(window, "uiTextBox1").Text);
                // Modes keep the order the server sends them in, so M300 comes first and they are
                // not sorted.
                Assert.Equal(new[] { "M300", "M100", "M200" }, Column(window, "uiDataGridView1", 1));
                Assert.Equal(new[] { "ws-main", "ws-backup", "ws-idle" }, Ui.Get<UIComboBox>(window, "uiComboBox1").Items.Cast<string>());
                Assert.Equal(new[] { "启动", "停止", "无消费者" }, Column(window, "uiDataGridView3", 0));
                Assert.Equal(new[] { "1", "2", "3" }, Column(window, "uiDataGridView3", 1));
                Assert.Equal("连接进程  共3条", Ui.Get<UILabel>(window, "uiLabel9").Text);
                Assert.Equal("ws://127.0.0.1:9002", Ui.Get<UITextBox>(window, "uiTextBox2").Text);
                Assert.Empty(Ui.Modals);
            }
        }

        [Fact]
        public void Clicking_a_state_cell_starts_or_stops_that_process()
        {
            using (var server = new StandInServer())
            using (var window = Open())
            {
                var processes = Ui.Get<UIDataGridView>(window, "uiDataGridView3");
                foreach (int row in new[] { 0, 1 })
                {
                    processes.CurrentCell = processes.Rows[row].Cells[0];
                    // OnCellClick is protected, so it is reached through Ui.Call. Setting
                    // CurrentCell first makes the handler act on that row.
                    Ui.Call(processes, "OnCellClick", new DataGridViewCellEventArgs(0, row));
                    Ui.Until(() => Ui.Modals.Count == row + 1);
                }
                Assert.Equal(new[] { "MessageBoxForm:Success", "MessageBoxForm:Success" }, Ui.Modals);
                // Row 0 sends operate 1 and row 1 sends operate 2, each with the id shown in
                // column 1 of that row.
                Assert.True(server.Logged("cascade_operate {\"operate\": 1, \"upLcHardwareId\": \"1\"}"));
                Assert.True(server.Logged("cascade_operate {\"operate\": 2, \"upLcHardwareId\": \"2\"}"));
                Ui.Until(() => processes.CurrentCell?.RowIndex == 1);
                // The state column stays as loaded after both clicks.
                Assert.Equal(new[] { "启动", "停止", "无消费者" }, Column(window, "uiDataGridView3", 0));
            }
        }

        [Fact]
        public void The_read_buttons_send_their_flags()
        {
            using (var server = new StandInServer())
            using (var window = Open())
            {
                Click(window, "uiSymbolButton2", "MessageBoxForm:Success");
                Click(window, "uiSymbolButton1", "MessageBoxForm:Success");
                Click(window, "uiSymbolButton3", "MessageBoxForm:Success");
                Click(window, "uiSymbolButton4", "MessageBoxForm:Success");
                // The logged lines are compared as text, so the quoted "0" and the bare numbers
                // must keep their exact form.
                Assert.True(server.Logged(ResetMsg + "{\"funcModeId\": \"SF1001\", \"uploadMode\": \"websocket\", \"uploadStatus\": \"0\"}"));
                Assert.True(server.Logged(ResetMsg + "{\"funcModeId\": \"SF1001\", \"uploadMode\": \"websocket\", \"uploadStatus\": 0}"));
                Assert.True(server.Logged(ResetMsg + "{\"funcModeId\": \"SF1001\", \"uploadMode\": \"knocks\", \"uploadStatus\": 0}"));
                Assert.True(server.Logged(ResetMsg + "{\"funcModeId\": \"SF1001\", \"uploadMode\": \"knocks\", \"uploadStatus\": 1}"));
            }
        }

        [Fact]
        public void A_mode_header_click_sorts_the_codes_up_then_down_and_the_read_header_keeps_them()
        {
            using (new StandInServer())
            using (var window = Open())
            {
                var modes = Ui.Get<UIDataGridView>(window, "uiDataGridView1");
                // The first click on the code column sorts ascending and the second descending. A
                // click on column 0 leaves the order unchanged.
                foreach (var (column, codes) in new[] { (1, "M100 M200 M300"), (1, "M300 M200 M100"), (0, "M300 M200 M100") })
                {
                    // Row index -1 marks this as a header click.
                    Ui.Call(modes, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Assert.Equal(codes.Split(' '), Column(window, "uiDataGridView1", 1));
                }
            }
        }

        [Fact]
        public void A_program_without_a_role_shows_the_tip_and_no_box()
        {
            using (new StandInServer())
            using (var window = Open())
            {
                Ui.Get<UITextBox>(window, "uiTextBox1").Text = "SF9999";
                Ui.Get<UISymbolButton>(window, "uiSymbolButton3").PerformClick();
                Ui.Until(() => Application.OpenForms.Cast<Form>().Any(form => form.Text == "确保 已重置所选"));
                Assert.Empty(Ui.Modals);
            }
        }

        [Fact]
        public void A_server_that_does_not_answer_shows_the_error_box()
        {
            ItemCodeState window;
            // The server stops once the window has loaded, so the later click finds nothing
            // listening and must give the error box.
            using (new StandInServer())
                window = Open();
            using (window)
                Click(window, "uiSymbolButton1", "MessageBoxForm:Error");
        }

        [Fact]
        public void A_reply_that_is_not_200_shows_the_error_box_and_the_list_still_loads()
        {
            string data = Path.GetTempFileName();
            // Setting one lcHardwareId to 99 makes the request behind uiTextBox2 fail. Only one
            // error box appears, that box stays empty, and the grids still fill.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Ui.Root, "stubs", "server-data.json")).Replace("\"lcHardwareId\": 2", "\"lcHardwareId\": 99"));
            using (new StandInServer(data))
            using (var window = Open())
            {
                Assert.Equal(new[] { "MessageBoxForm:Error" }, Ui.Modals);
                Assert.Equal("", Ui.Get<UITextBox>(window, "uiTextBox2").Text);
            }
        }

        [Fact]
        public void Choosing_a_state_lists_only_the_processes_in_it()
        {
            using (new StandInServer())
            using (var window = Open())
            {
                var state = Ui.Get<UIComboBox>(window, "uiComboBox2");
                // Index 1 keeps only ws-main and index 2 only ws-backup. Index 0 shows all three
                // again and restores the count label.
                state.SelectedIndex = 1;
                Ui.Until(() => Column(window, "uiDataGridView3", 2).SequenceEqual(new[] { "ws-main" }));
                state.SelectedIndex = 2;
                Ui.Until(() => Column(window, "uiDataGridView3", 2).SequenceEqual(new[] { "ws-backup" }));
                state.SelectedIndex = 0;
                Ui.Until(() => Column(window, "uiDataGridView3", 2).Length == 3);
                Assert.Equal("连接进程  共3条", Ui.Get<UILabel>(window, "uiLabel9").Text);
            }
        }

        [Fact]
        public void The_fifth_button_opens_KrPorter1()
        {
            using (new StandInServer())
            using (var window = Open())
            {
                Ui.Get<UISymbolButton>(window, "uiSymbolButton5").PerformClick();
                Assert.Equal(new[] { "KrPorter1:" }, Ui.Modals);
            }
        }
    }
}
