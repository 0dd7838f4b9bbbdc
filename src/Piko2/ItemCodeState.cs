/*
 * Shows, in one form, the mode codes of the current program and the hardware processes returned by
 * the server, and lets the user start or stop a process and post read or reset flags. On load it
 * binds the grids, reads the program values, fills the mode-code grid through UpdateTable and asks
 * for the program's lcPort. That reply triggers RefreshLcData, which fills the process-name combo
 * and then, when no name filter is typed, RefreshLcPort, which fills the process rows and selects
 * the row whose url equals the port. Grids 2 and 3 share listSource, so every refresh redraws
 * both.
 */
using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Piko2
{
    public sealed class ItemCodeState : UIForm
    {
        /// <summary>
        /// InitializeComponent must run before anything touches the controls; the Load handlers it
        /// subscribes do the data work.
        /// </summary>
        public ItemCodeState()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set from the id entry of the values read on load and sent only with the
        /// find_rel_lcHardware request.
        /// </summary>
        private String programId = "";
        /// <summary>
        /// Feeds uiDataGridView1; each row is an anonymous object whose only property is modeCode,
        /// which modeColumn binds by name.
        /// </summary>
        BindingSource websocketSource = new BindingSource(new SortableList(), null);
        /// <summary>
        /// The list under websocketSource, so that a header click can sort the bound modeCode column.
        /// </summary>
        class SortableList : BindingList<object>
        {
            public SortableList()
            {
                // With AllowNew off the bound grid offers no blank row for new items, so rows come
                // only from UpdateTable.
                AllowNew = false;
            }

            /// <summary>
            /// Returning true is what lets the grid accept Sort on a bound column and route it to
            /// ApplySortCore.
            /// </summary>
            protected override bool SupportsSortingCore
            {
                get { return true; }
            }

            protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
            {
                // prop.GetValue reads the sorted property from each row by reflection, and OrderBy
                // keeps equal values in their old order; for example codes B, A, C sort ascending
                // to A, B, C.
                List<object> sorted = (direction == ListSortDirection.Ascending ? Items.OrderBy(prop.GetValue) : Items.OrderByDescending(prop.GetValue)).ToList();
                // Items is the inner list, so clearing and refilling it raises no per-item change
                // events; the single Reset below then makes the grid redraw once.
                Items.Clear();
                foreach (object item in sorted)
                {
                    Items.Add(item);
                }
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }
        /// <summary>
        /// Shared by uiDataGridView2 and uiDataGridView3. Rows are anonymous objects carrying
        /// portState and the hardware fields, bound by property name.
        /// </summary>
        BindingSource listSource = new BindingSource();
        /// <summary>
        /// Direction for the next header click on uiDataGridView1: true means ascending, and it
        /// starts true.
        /// </summary>
        bool sort = true;
        /// <summary>
        /// Rebuilt on every UpdateTable and filled only inside the mode callback. It holds the same
        /// codes, in the same order, as the rows added to websocketSource there.
        /// </summary>
        List<String> func_modes = new List<String>();
        /// <summary>
        /// The grids are bound before any data arrives, so rows that the callbacks add later show
        /// up at once.
        /// </summary>
        private void ItemCodeState_Load(object sender, EventArgs e)
        {
            uiDataGridView1.DataSource = websocketSource;
            uiDataGridView2.DataSource = listSource;
            uiDataGridView3.DataSource = listSource;

            // If the id key is absent, the dictionary indexer throws KeyNotFoundException before
            // UpdateTable and the port request run.
            Dictionary<String, String> dic = CodeStateService.GetAllValue("");
            programId = dic["id"];
            UpdateTable(dic);
            CodeStateService.IpLinkAsync(new { id = programId }, "auth/auth/find_rel_lcHardware", (obj) =>
            {
                // The reply code is compared as text, so a numeric 200 and a string "200" both
                // pass.
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        // uiTextBox2 receives the port that RefreshLcPort later compares to each
                        // url; on the error path it keeps its old text.
                        uiTextBox2.Text = obj["data"]["lcPort"].ToString();
                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
                // Started once lcPort is known, since RefreshLcPort matches the processes to it.
                RefreshLcData();
            });

        }

        /// <summary>
        /// Resets both lists before the request, so stale rows disappear at once, then refills only
        /// websocketSource from the reply; listSource stays empty until a process refresh.
        /// </summary>
        private void UpdateTable(Dictionary<String, String> dic)
        {
            // The decoded program value shown here is what the Excel and Websocket buttons later
            // send as funcModeId.
            uiTextBox1.Text = CodeStateService.Decode(dic["sfproid"]);
            func_modes = new List<String>();
            websocketSource.Clear();
            listSource.Clear();
            // pageSize 999999 asks for all modes in one page, since only page 1 is ever read.
            CodeStateService.AsyncPost(new
            {
                foundProgramId = dic["sfproid"],
                pageNum = 1,
                pageSize = 999999
            }, "func/func/func_mode/find_funcModeByPage", (obj) =>
            {
                // Rows are added inside Invoke, so func_modes and websocketSource are changed only
                // on the form's thread.
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        // The cast throws if data.list is not a JSON array.
                        JArray jsonArray = (JArray)obj["data"]["list"];
                        for (int j = 0; j < jsonArray.Count; j++)
                        {
                            String data = jsonArray[j]["modeCode"].ToString();
                            // Empty codes are skipped, so the row count can be lower than the list
                            // length; for example 4 items with one empty modeCode give 3 rows.
                            if (!String.IsNullOrEmpty(data))
                            {
                                func_modes.Add(data);
                                websocketSource.Add(new { modeCode = data });
                            }
                        }
                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
            });
        }

        /// <summary>
        /// Sets grid 2's header height to fit its text before loading rows, then fills listSource
        /// without the status filter.
        /// </summary>
        private void InitProcessGrid()
        {
            uiDataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            LoadProcessList();
        }


        private void uiDataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }


        /// <summary>
        /// Cell 0 is the portState column and cell 1 the id column, following the column order set
        /// in InitializeComponent; any null value ends the click.
        /// </summary>
        private void uiDataGridView3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (uiDataGridView3.CurrentRow is null) return;
            if (uiDataGridView3.CurrentRow.Cells[0].Value is null) return;
            if (uiDataGridView3.CurrentRow.Cells[1].Value is null) return;

            String portState = uiDataGridView3.CurrentRow.Cells[0].Value.ToString();
            String HardId = uiDataGridView3.CurrentRow.Cells[1].Value.ToString();

            // A row showing 启动 sends operate 1 and one showing 停止 sends operate 2; rows with 无消费者
            // or an empty state send nothing. A click on any cell of the row triggers this.
            if (portState == "启动")
            {
                CodeStateService.AsyncPost(new
                {
                    operate = 1,
                    upLcHardwareId = HardId
                }, "func/func/lcHardware/cascade_operate", (obj) =>
                {
                    if (obj["code"].ToString() == "200")
                    {
                        this.Invoke((EventHandler)(delegate {
                            UIMessageBox.ShowSuccess("启动成功");

                            // After success the whole process view is rebuilt through
                            // RefreshLcData, which also reselects the row matching the port.
                            RefreshLcData();

                        }));
                    }
                    else
                    {
                        UIMessageBox.ShowError(obj["msg"].ToString());
                    }
                });
            }
            else if (portState == "停止")
            {
                CodeStateService.AsyncPost(new
                {
                    operate = 2,
                    upLcHardwareId = HardId
                }, "func/func/lcHardware/cascade_operate", (obj) =>
                {
                    if (obj["code"].ToString() == "200")
                    {
                        this.Invoke((EventHandler)(delegate {
                            UIMessageBox.ShowSuccess("停止成功");

                            RefreshLcData();

                        }));
                    }
                    else
                    {
                        UIMessageBox.ShowError(obj["msg"].ToString());
                    }
                });
            }
        }
        /// <summary>
        /// Excel已读
        /// </summary>
        private void uiSymbolButton4_Click(object sender, EventArgs e)
        {
            // The guard only needs listSource to have a current row; the request itself sends
            // uiTextBox1, not the selected row.
            if (listSource.Current is null) return;

            PostKnocksFlag(1);
        }
        /// <summary>
        /// Excel重置已读
        /// </summary>
        private void uiSymbolButton3_Click(object sender, EventArgs e)
        {
            if (listSource.Current is null) return;

            PostKnocksFlag(0);
        }
        /// <summary>
        /// Sends the knocks flag of the program in uiTextBox1 for both Excel buttons.
        /// </summary>
        private void PostKnocksFlag(int uploadStatus)
        {
            // uploadStatus is 1 from uiSymbolButton4 and 0 from uiSymbolButton3; funcModeId is the
            // decoded program text written by UpdateTable.
            CodeStateService.AsyncPost(new
            {
                funcModeId = uiTextBox1.Text,
                uploadMode = "knocks",
                uploadStatus = uploadStatus,
            }, "func/func/auth/func_inter_reset_msg", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        UIMessageBox.ShowSuccess("已重置所选");

                        // LoadProcessList ignores uiComboBox2, so after this reload every process
                        // is listed whatever status is chosen.
                        LoadProcessList();

                    }));
                }
                else
                {
                    // The 未获取到角色 reply is handled like a success, with a WaveService notice and a
                    // reload instead of an error box; any other message is shown as an error.
                    if (obj["msg"].ToString().Equals("未获取到角色"))
                    {
                        WaveService.Show("确保 已重置所选");

                        LoadProcessList();

                    }
                    else
                    {
                        UIMessageBox.ShowError(obj["msg"].ToString());
                    }
                }
            });

        }
        /// <summary>
        /// Websoket已读
        /// </summary>
        private void uiSymbolButton2_Click(object sender, EventArgs e)
        {
            if (websocketSource.Current is null) return;

            // Reads the current cell of grid 1 as text: "是" sends "1", anything else, including a
            // null cell that Convert.ToString turns into an empty string, sends "0". Unlike the
            // other buttons, the status goes out as a string.
            String uploadStatus = (Convert.ToString(uiDataGridView1.CurrentCell.Value) == "是" ? "1" : "0");
            CodeStateService.AsyncPost(new
            {
                funcModeId = uiTextBox1.Text,
                uploadMode = "websocket",
                uploadStatus = uploadStatus,
            }, "func/func/auth/func_inter_reset_msg", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        UIMessageBox.ShowSuccess("已重置所选");

                        LoadProcessList();

                    }));
                }
                else
                {
                    if (obj["msg"].ToString().Equals("未获取到角色"))
                    {
                        WaveService.Show("确保 已重置所选");

                        LoadProcessList();

                    }
                    else
                    {
                        UIMessageBox.ShowError(obj["msg"].ToString());
                    }
                }
            });

        }
        /// <summary>
        /// Websoket重置已读
        /// </summary>
        private void uiSymbolButton1_Click(object sender, EventArgs e)
        {
            if (websocketSource.Current is null) return;

            // Always sends 0, whatever the selected cell holds.
            CodeStateService.AsyncPost(new
            {
                funcModeId = uiTextBox1.Text,
                uploadMode = "websocket",
                uploadStatus = 0,
            }, "func/func/auth/func_inter_reset_msg", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        UIMessageBox.ShowSuccess("已重置所选");

                        LoadProcessList();

                    }));
                }
                else
                {
                    if (obj["msg"].ToString().Equals("未获取到角色"))
                    {
                        WaveService.Show("确保 已重置所选");

                        LoadProcessList();

                    }
                    else
                    {
                        UIMessageBox.ShowError(obj["msg"].ToString());
                    }
                }
            });
        }

        private void uiComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the status filter refetches the processes rather than filtering the rows
            // already shown.
            UpdateProcessData();
        }

        private void uiSymbolButton5_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the KrPorter1 window closes, with this form as its owner.
            new KrPorter1().ShowDialog(this);
        }



        /// <summary>
        /// Refetches processes by the name in uiTextBox5 and keeps only those whose derived state
        /// matches uiComboBox2; rows with 无消费者 or an empty state appear only under the default
        /// case.
        /// </summary>
        private void UpdateProcessData()
        {
            CodeStateService.AsyncPost(new
            {
                name = uiTextBox5.Text,
            }, "func/func/lcHardware/find_lcAllHardwares", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        // Null data leaves the previous rows and label untouched.
                        if (!(obj["data"] is null))
                        {
                            listSource.Clear();
                            // The count is of all items returned, set before filtering; for
                            // example 5 items of which 2 are running, with 启动 chosen, label 共5条
                            // over 2 rows.
                            uiLabel9.Text = "连接进程  共" + obj["data"].Count() + "条";
                            // Each element is cast to JObject, so a non-object element throws
                            // InvalidCastException.
                            foreach (JObject item in obj["data"])
                            {
                                Console.WriteLine(item);

                                string state = "";
                                // currListeners "0" takes precedence over run: an item with no
                                // listeners is 无消费者 even if run is 1. Otherwise run 0 gives 停止,
                                // run 1 gives 启动, and any other value leaves the state empty.
                                if (item["currListeners"].ToString() == "0")
                                {
                                    state = "无消费者";
                                }
                                else if (item["run"].ToString() == "0")
                                {
                                    state = "停止";
                                }
                                else if (item["run"].ToString() == "1")
                                {
                                    state = "启动";
                                }


                                // SelectedItem is an object, and a case matches only when it is
                                // that exact string, so 全部 or no selection falls to default and
                                // shows every item.
                                switch (uiComboBox2.SelectedItem)
                                {

                                    case "启动":
                                        if (state == "启动")

                                            listSource.Add(new
                                            {
                                                portState = state,
                                                id = item["id"],
                                                hostname = item["hostname"],
                                                name = item["name"],
                                                maxListeners = item["maxListeners"],
                                                currListeners = item["currListeners"],
                                                canCreate = item["canCreate"],
                                                totalUsageCount = item["totalUsageCount"],
                                                cores = item["cores"],
                                                url = item["url"],
                                                username = item["username"],
                                                password = item["password"],
                                                keepAlive = item["keepAlive"],
                                                ttlOutTime = item["ttlOutTime"],
                                                maxUsage = item["maxUsage"],
                                                online = item["online"],
                                            });
                                        break;
                                    case "停止":
                                        if (state == "停止")

                                            listSource.Add(new
                                            {
                                                portState = state,
                                                id = item["id"],
                                                hostname = item["hostname"],
                                                name = item["name"],
                                                maxListeners = item["maxListeners"],
                                                currListeners = item["currListeners"],
                                                canCreate = item["canCreate"],
                                                totalUsageCount = item["totalUsageCount"],
                                                cores = item["cores"],
                                                url = item["url"],
                                                username = item["username"],
                                                password = item["password"],
                                                keepAlive = item["keepAlive"],
                                                ttlOutTime = item["ttlOutTime"],
                                                maxUsage = item["maxUsage"],
                                                online = item["online"],
                                            });
                                        break;
                                    default:
                                        listSource.Add(new
                                        {
                                            portState = state,
                                            id = item["id"],
                                            hostname = item["hostname"],
                                            name = item["name"],
                                            maxListeners = item["maxListeners"],
                                            currListeners = item["currListeners"],
                                            canCreate = item["canCreate"],
                                            totalUsageCount = item["totalUsageCount"],
                                            cores = item["cores"],
                                            url = item["url"],
                                            username = item["username"],
                                            password = item["password"],
                                            keepAlive = item["keepAlive"],
                                            ttlOutTime = item["ttlOutTime"],
                                            maxUsage = item["maxUsage"],
                                            online = item["online"],
                                        });
                                        break;
                                }
                            }
                        }

                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
            });
        }

        /// <summary>
        /// Same request and state derivation as UpdateProcessData, but every item is added whatever
        /// uiComboBox2 shows; the read and reset handlers reload through here.
        /// </summary>
        private void LoadProcessList()
        {

            CodeStateService.AsyncPost(new
            {
                name = uiTextBox5.Text,
            }, "func/func/lcHardware/find_lcAllHardwares", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        if (!(obj["data"] is null))
                        {
                            listSource.Clear();
                            // As in UpdateProcessData the label counts all items returned; here
                            // that also equals the rows added, since none are filtered out.
                            uiLabel9.Text = "连接进程  共" + obj["data"].Count() + "条";
                            foreach (JObject item in obj["data"])
                            {
                                Console.WriteLine(item);

                                string state = "";
                                if (item["currListeners"].ToString() == "0")
                                {
                                    state = "无消费者";
                                }
                                else if (item["run"].ToString() == "0")
                                {
                                    state = "停止";
                                }
                                else if (item["run"].ToString() == "1")
                                {
                                    state = "启动";
                                }

                                listSource.Add(new
                                {
                                    portState = state,
                                    id = item["id"],
                                    hostname = item["hostname"],
                                    name = item["name"],
                                    maxListeners = item["maxListeners"],
                                    currListeners = item["currListeners"],
                                    canCreate = item["canCreate"],
                                    totalUsageCount = item["totalUsageCount"],
                                    cores = item["cores"],
                                    url = item["url"],
                                    username = item["username"],
                                    password = item["password"],
                                    keepAlive = item["keepAlive"],
                                    ttlOutTime = item["ttlOutTime"],
                                    maxUsage = item["maxUsage"],
                                    online = item["online"],
                                });
                            }
                        }

                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
            });
        }
        /// <summary>
        /// Fetches with an empty name so the combo lists every process name, then hands off to
        /// RefreshLcPort only when no name filter is typed.
        /// </summary>
        private void RefreshLcData()
        {

            CodeStateService.AsyncPost(new
            {
                name = ""
            }, "func/func/lcHardware/find_lcAllHardwares", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        List<string> strings = new List<string>();
                        // With null data it returns before touching the combos or the grids.
                        if (obj["data"] is null)
                        {
                            return;
                        }
                        // Names are kept in first-seen order without duplicates; for example names
                        // a, b, a give the list a, b.
                        foreach (var item in obj["data"])
                        {
                            if (!strings.Contains(item["name"].ToString()))
                            {
                                strings.Add(item["name"].ToString());
                            }
                        }
                        // Assigning DataSource replaces the combo's items with this list.
                        uiComboBox1.DataSource = strings;
                        // DropDownList stops free typing in both combos, so only listed items can
                        // be chosen.
                        uiComboBox1.DropDownStyle = UIDropDownStyle.DropDownList;
                        uiComboBox2.DropDownStyle = UIDropDownStyle.DropDownList;
                        if (string.IsNullOrEmpty(uiTextBox5.Text))
                        {
                            RefreshLcPort();
                        }
                        else
                        {
                            // With a name typed, the rows are cleared instead of refetched, and
                            // the label is reset to zero.
                            uiLabel9.Text = "连接进程  共0条";
                            listSource.Clear();
                        }
                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
            });
        }
        /// <summary>
        /// Filters like UpdateProcessData and then moves the current cell of grid 3 to the row
        /// whose url equals the port in uiTextBox2.
        /// </summary>
        private void RefreshLcPort()
        {
            // The port is read before the request, so later edits to uiTextBox2 do not affect this
            // pass.
            String lcPort = uiTextBox2.Text;

            CodeStateService.AsyncPost(new
            {
                name = uiTextBox5.Text,
            }, "func/func/lcHardware/find_lcAllHardwares", (obj) =>
            {
                if (obj["code"].ToString() == "200")
                {
                    this.Invoke((EventHandler)(delegate {
                        if (!(obj["data"] is null))
                        {
                            uiLabel9.Text = "连接进程  共" + obj["data"].Count() + "条";
                            listSource.Clear();
                            // Rows shown so far.
                            int index = 0;
                            // 1-based position among the rows shown. It stays 1, the first row,
                            // when nothing shown matches.
                            int lcIndex = 1;
                            foreach (JObject item in obj["data"])
                            {
                                Console.WriteLine(item["currListeners"]);
                                string state = "";
                                if (item["currListeners"].ToString() == "0")
                                {
                                    state = "无消费者";
                                }
                                else if (item["run"].ToString() == "0")
                                {
                                    state = "停止";
                                }
                                else if (item["run"].ToString() == "1")
                                {
                                    state = "启动";
                                }
                                Console.WriteLine(item);
                                // Same filter as UpdateProcessData; only rows added here can be
                                // matched to the port.
                                switch (uiComboBox2.SelectedItem)
                                {

                                    case "启动":
                                        if (state == "启动")

                                            listSource.Add(new
                                            {
                                                portState = state,
                                                id = item["id"],
                                                hostname = item["hostname"],
                                                name = item["name"],
                                                maxListeners = item["maxListeners"],
                                                currListeners = item["currListeners"],
                                                canCreate = item["canCreate"],
                                                totalUsageCount = item["totalUsageCount"],
                                                cores = item["cores"],
                                                url = item["url"],
                                                username = item["username"],
                                                password = item["password"],
                                                keepAlive = item["keepAlive"],
                                                ttlOutTime = item["ttlOutTime"],
                                                maxUsage = item["maxUsage"],
                                                online = item["online"],
                                            });
                                        break;
                                    case "停止":
                                        if (state == "停止")

                                            listSource.Add(new
                                            {
                                                portState = state,
                                                id = item["id"],
                                                hostname = item["hostname"],
                                                name = item["name"],
                                                maxListeners = item["maxListeners"],
                                                currListeners = item["currListeners"],
                                                canCreate = item["canCreate"],
                                                totalUsageCount = item["totalUsageCount"],
                                                cores = item["cores"],
                                                url = item["url"],
                                                username = item["username"],
                                                password = item["password"],
                                                keepAlive = item["keepAlive"],
                                                ttlOutTime = item["ttlOutTime"],
                                                maxUsage = item["maxUsage"],
                                                online = item["online"],
                                            });
                                        break;
                                    default:
                                        listSource.Add(new
                                        {
                                            portState = state,
                                            id = item["id"],
                                            hostname = item["hostname"],
                                            name = item["name"],
                                            maxListeners = item["maxListeners"],
                                            currListeners = item["currListeners"],
                                            canCreate = item["canCreate"],
                                            totalUsageCount = item["totalUsageCount"],
                                            cores = item["cores"],
                                            url = item["url"],
                                            username = item["username"],
                                            password = item["password"],
                                            keepAlive = item["keepAlive"],
                                            ttlOutTime = item["ttlOutTime"],
                                            maxUsage = item["maxUsage"],
                                            online = item["online"],
                                        });
                                        break;
                                }
                                // Exact string comparison with url, for an item that the state
                                // filter has just shown. If several rows match, the last one wins.
                                if (listSource.Count > index && lcPort == item["url"].ToString())
                                {
                                    lcIndex = listSource.Count;
                                }
                                // Updated after every item, shown or not, so the next comparison
                                // sees only that item's addition. For example, with A shown, B
                                // filtered out and C shown with a matching url, index goes 1, 1, 2
                                // and lcIndex becomes 2.
                                index = listSource.Count;
                            }
                            // Both bounds must hold, because column 2 of that row is selected. For
                            // example, a match on the 4th row shown selects row 3, cell 2; with no
                            // rows nothing is selected.
                            if (lcIndex - 1 < uiDataGridView3.Rows.Count && uiDataGridView3.Columns.Count > 2)
                            {
                                uiDataGridView3.CurrentCell = uiDataGridView3.Rows[lcIndex - 1].Cells[2];
                            }



                        }
                        else
                        {
                            // Unlike UpdateProcessData, null data here clears the rows and zeros
                            // the label.
                            uiLabel9.Text = "连接进程  共0条";
                            listSource.Clear();

                        }
                    }));
                }
                else
                {
                    UIMessageBox.ShowError(obj["msg"].ToString());
                }
            });
        }


        /// <summary>
        /// The direction alternates per click, regardless of which header was clicked. The 已读
        /// column is bound to nothing, so there is nothing to sort it by and Sort would throw.
        /// </summary>
        private void uiDataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (String.IsNullOrEmpty(uiDataGridView1.Columns[e.ColumnIndex].DataPropertyName)) return;
            if (sort == true)
            {
                uiDataGridView1.Sort(uiDataGridView1.Columns[e.ColumnIndex], System.ComponentModel.ListSortDirection.Ascending);
                sort = false;
            }
            else
            {
                uiDataGridView1.Sort(uiDataGridView1.Columns[e.ColumnIndex], System.ComponentModel.ListSortDirection.Descending);
                sort = true;
            }
        }

        /// <summary>
        /// Subscribed after ItemCodeState_Load in InitializeComponent, so it runs second; grid 3
        /// keeps its default header sizing.
        /// </summary>
        private void TableSetting_Load(object sender, EventArgs e)
        {
            this.uiDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uiDataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        /// <summary>
        /// Disposes the components container only when called with disposing true, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private UIGroupBox uiGroupBox1;
        private UIDataGridView uiDataGridView1;
        private DataGridViewCheckBoxColumn readColumn;
        private DataGridViewTextBoxColumn modeColumn;
        private UIGroupBox uiGroupBox2;
        private UIComboBox uiComboBox1;
        private UIComboBox uiComboBox2;
        private UISymbolButton uiSymbolButton1;
        private UISymbolButton uiSymbolButton2;
        private UILabel uiLabel1;
        private UILabel uiLabel2;
        private UILabel uiLabel3;
        private UIGroupBox uiGroupBox3;
        private UITextBox uiTextBox1;
        private UITextBox uiTextBox2;
        private UISymbolButton uiSymbolButton3;
        private UISymbolButton uiSymbolButton4;
        private UITextBox uiTextBox3;
        private UILabel uiLabel4;
        private UILabel uiLabel5;
        private UILabel uiLabel6;
        private UILabel uiLabel7;
        private UISymbolButton uiSymbolButton5;
        private UIGroupBox uiGroupBox4;
        private UITextBox uiTextBox4;
        private UITextBox uiTextBox5;
        private UILabel uiLabel8;
        private UILabel uiLabel9;
        private UIDataGridView uiDataGridView2;
        private DataGridViewTextBoxColumn modeCodeColumn;
        private DataGridViewTextBoxColumn modeStatusColumn;
        private UIDataGridView uiDataGridView3;
        private DataGridViewTextBoxColumn portStateColumn;
        private System.ComponentModel.IContainer tableComponents = null;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

        /// <summary>
        /// Builds four group boxes at fixed positions on a 1000 by 700 client area and wires every
        /// event handler. Grid 3's columns are portState, id, name in that order, which the
        /// CellClick cell indexes and RefreshLcPort's selection of cell 2 rely on. Grid 1's 已读
        /// checkbox column has no DataPropertyName, which the header-click guard checks.
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup so the grids and
        /// layout settle once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uiGroupBox1 = new UIGroupBox();
            this.uiDataGridView1 = new UIDataGridView();
            this.readColumn = new DataGridViewCheckBoxColumn();
            this.modeColumn = new DataGridViewTextBoxColumn();
            this.uiGroupBox2 = new UIGroupBox();
            this.uiComboBox1 = new UIComboBox();
            this.uiComboBox2 = new UIComboBox();
            this.uiSymbolButton1 = new UISymbolButton();
            this.uiSymbolButton2 = new UISymbolButton();
            this.uiLabel1 = new UILabel();
            this.uiLabel2 = new UILabel();
            this.uiLabel3 = new UILabel();
            this.uiGroupBox3 = new UIGroupBox();
            this.uiTextBox1 = new UITextBox();
            this.uiTextBox2 = new UITextBox();
            this.uiSymbolButton3 = new UISymbolButton();
            this.uiSymbolButton4 = new UISymbolButton();
            this.uiTextBox3 = new UITextBox();
            this.uiLabel4 = new UILabel();
            this.uiLabel5 = new UILabel();
            this.uiLabel6 = new UILabel();
            this.uiLabel7 = new UILabel();
            this.uiSymbolButton5 = new UISymbolButton();
            this.uiGroupBox4 = new UIGroupBox();
            this.uiTextBox4 = new UITextBox();
            this.uiTextBox5 = new UITextBox();
            this.uiLabel8 = new UILabel();
            this.uiLabel9 = new UILabel();
            this.uiDataGridView2 = new UIDataGridView();
            this.modeCodeColumn = new DataGridViewTextBoxColumn();
            this.modeStatusColumn = new DataGridViewTextBoxColumn();
            this.uiDataGridView3 = new UIDataGridView();
            this.portStateColumn = new DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView3)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.uiGroupBox2.SuspendLayout();
            this.uiGroupBox3.SuspendLayout();
            this.uiGroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.uiDataGridView1);
            this.uiGroupBox1.Location = new Point(10, 40);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new Size(320, 300);
            this.uiGroupBox1.Text = "Websocket";
            // 
            // uiDataGridView1
            // 
            this.uiDataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.readColumn,
            this.modeColumn});
            this.uiDataGridView1.Location = new Point(10, 30);
            this.uiDataGridView1.Name = "uiDataGridView1";
            this.uiDataGridView1.Size = new Size(300, 260);
            this.uiDataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.uiDataGridView1_ColumnHeaderMouseClick);
            // 
            // readColumn
            // 
            this.readColumn.HeaderText = "已读";
            this.readColumn.Name = "readColumn";
            // 
            // modeColumn
            // 
            this.modeColumn.DataPropertyName = "modeCode";
            this.modeColumn.HeaderText = "modeCode";
            this.modeColumn.Name = "modeColumn";
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.uiComboBox1);
            this.uiGroupBox2.Controls.Add(this.uiComboBox2);
            this.uiGroupBox2.Controls.Add(this.uiSymbolButton1);
            this.uiGroupBox2.Controls.Add(this.uiSymbolButton2);
            this.uiGroupBox2.Controls.Add(this.uiLabel1);
            this.uiGroupBox2.Controls.Add(this.uiLabel2);
            this.uiGroupBox2.Controls.Add(this.uiLabel3);
            this.uiGroupBox2.Location = new Point(340, 40);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new Size(320, 300);
            this.uiGroupBox2.Text = "";
            // 
            // uiComboBox1
            // 
            this.uiComboBox1.Location = new Point(100, 30);
            this.uiComboBox1.Name = "uiComboBox1";
            this.uiComboBox1.Size = new Size(200, 29);
            // 
            // uiComboBox2
            // 
            this.uiComboBox2.Items.AddRange(new object[] {
            "全部",
            "启动",
            "停止"});
            this.uiComboBox2.Location = new Point(100, 70);
            this.uiComboBox2.Name = "uiComboBox2";
            this.uiComboBox2.Size = new Size(200, 29);
            this.uiComboBox2.SelectedIndexChanged += new EventHandler(this.uiComboBox2_SelectedIndexChanged);
            // 
            // uiSymbolButton1
            // 
            this.uiSymbolButton1.Location = new Point(10, 250);
            this.uiSymbolButton1.Name = "uiSymbolButton1";
            this.uiSymbolButton1.Size = new Size(140, 35);
            this.uiSymbolButton1.Text = "Websocket重置已读";
            this.uiSymbolButton1.Click += new EventHandler(this.uiSymbolButton1_Click);
            // 
            // uiSymbolButton2
            // 
            this.uiSymbolButton2.Location = new Point(160, 250);
            this.uiSymbolButton2.Name = "uiSymbolButton2";
            this.uiSymbolButton2.Size = new Size(140, 35);
            this.uiSymbolButton2.Text = "Websocket已读";
            this.uiSymbolButton2.Click += new EventHandler(this.uiSymbolButton2_Click);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Location = new Point(10, 30);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new Size(85, 29);
            this.uiLabel1.Text = "进程名称";
            // 
            // uiLabel2
            // 
            this.uiLabel2.Location = new Point(10, 70);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new Size(85, 29);
            this.uiLabel2.Text = "状态";
            // 
            // uiLabel3
            // 
            this.uiLabel3.Location = new Point(10, 110);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new Size(290, 29);
            this.uiLabel3.Text = "";
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.uiTextBox1);
            this.uiGroupBox3.Controls.Add(this.uiTextBox2);
            this.uiGroupBox3.Controls.Add(this.uiSymbolButton3);
            this.uiGroupBox3.Controls.Add(this.uiSymbolButton4);
            this.uiGroupBox3.Controls.Add(this.uiTextBox3);
            this.uiGroupBox3.Controls.Add(this.uiLabel4);
            this.uiGroupBox3.Controls.Add(this.uiLabel5);
            this.uiGroupBox3.Controls.Add(this.uiLabel6);
            this.uiGroupBox3.Controls.Add(this.uiLabel7);
            this.uiGroupBox3.Controls.Add(this.uiSymbolButton5);
            this.uiGroupBox3.Location = new Point(670, 40);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Size = new Size(320, 300);
            this.uiGroupBox3.Text = "Excel";
            // 
            // uiTextBox1
            // 
            this.uiTextBox1.Location = new Point(100, 30);
            this.uiTextBox1.Name = "uiTextBox1";
            this.uiTextBox1.Size = new Size(200, 29);
            // 
            // uiTextBox2
            // 
            this.uiTextBox2.Location = new Point(100, 70);
            this.uiTextBox2.Name = "uiTextBox2";
            this.uiTextBox2.Size = new Size(200, 29);
            // 
            // uiSymbolButton3
            // 
            this.uiSymbolButton3.Location = new Point(10, 250);
            this.uiSymbolButton3.Name = "uiSymbolButton3";
            this.uiSymbolButton3.Size = new Size(140, 35);
            this.uiSymbolButton3.Text = "Excel重置已读";
            this.uiSymbolButton3.Click += new EventHandler(this.uiSymbolButton3_Click);
            // 
            // uiSymbolButton4
            // 
            this.uiSymbolButton4.Location = new Point(160, 250);
            this.uiSymbolButton4.Name = "uiSymbolButton4";
            this.uiSymbolButton4.Size = new Size(140, 35);
            this.uiSymbolButton4.Text = "Excel已读";
            this.uiSymbolButton4.Click += new EventHandler(this.uiSymbolButton4_Click);
            // 
            // uiTextBox3
            // 
            this.uiTextBox3.Location = new Point(100, 110);
            this.uiTextBox3.Name = "uiTextBox3";
            this.uiTextBox3.Size = new Size(200, 29);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Location = new Point(10, 30);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new Size(85, 29);
            this.uiLabel4.Text = "程序";
            // 
            // uiLabel5
            // 
            this.uiLabel5.Location = new Point(10, 70);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new Size(85, 29);
            this.uiLabel5.Text = "端口";
            // 
            // uiLabel6
            // 
            this.uiLabel6.Location = new Point(10, 110);
            this.uiLabel6.Name = "uiLabel6";
            this.uiLabel6.Size = new Size(85, 29);
            this.uiLabel6.Text = "";
            // 
            // uiLabel7
            // 
            this.uiLabel7.Location = new Point(10, 150);
            this.uiLabel7.Name = "uiLabel7";
            this.uiLabel7.Size = new Size(290, 29);
            this.uiLabel7.Text = "";
            // 
            // uiSymbolButton5
            // 
            this.uiSymbolButton5.Location = new Point(10, 200);
            this.uiSymbolButton5.Name = "uiSymbolButton5";
            this.uiSymbolButton5.Size = new Size(290, 35);
            this.uiSymbolButton5.Text = "";
            this.uiSymbolButton5.Click += new EventHandler(this.uiSymbolButton5_Click);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.uiTextBox4);
            this.uiGroupBox4.Controls.Add(this.uiTextBox5);
            this.uiGroupBox4.Controls.Add(this.uiLabel8);
            this.uiGroupBox4.Controls.Add(this.uiLabel9);
            this.uiGroupBox4.Controls.Add(this.uiDataGridView2);
            this.uiGroupBox4.Controls.Add(this.uiDataGridView3);
            this.uiGroupBox4.Location = new Point(10, 350);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Size = new Size(980, 340);
            this.uiGroupBox4.Text = "";
            // 
            // uiTextBox4
            // 
            this.uiTextBox4.Location = new Point(100, 30);
            this.uiTextBox4.Name = "uiTextBox4";
            this.uiTextBox4.Size = new Size(200, 29);
            // 
            // uiTextBox5
            // 
            this.uiTextBox5.Location = new Point(410, 30);
            this.uiTextBox5.Name = "uiTextBox5";
            this.uiTextBox5.Size = new Size(200, 29);
            // 
            // uiLabel8
            // 
            this.uiLabel8.Location = new Point(310, 30);
            this.uiLabel8.Name = "uiLabel8";
            this.uiLabel8.Size = new Size(95, 29);
            this.uiLabel8.Text = "进程名称";
            // 
            // uiLabel9
            // 
            this.uiLabel9.Location = new Point(10, 30);
            this.uiLabel9.Name = "uiLabel9";
            this.uiLabel9.Size = new Size(85, 29);
            this.uiLabel9.Text = "连接进程  共0条";
            // 
            // uiDataGridView2
            // 
            this.uiDataGridView2.Columns.AddRange(new DataGridViewColumn[] {
            this.modeCodeColumn,
            this.modeStatusColumn});
            this.uiDataGridView2.Location = new Point(10, 70);
            this.uiDataGridView2.Name = "uiDataGridView2";
            this.uiDataGridView2.Size = new Size(470, 260);
            this.uiDataGridView2.CellClick += new DataGridViewCellEventHandler(this.uiDataGridView2_CellClick);
            // 
            // modeCodeColumn
            // 
            this.modeCodeColumn.DataPropertyName = "modeCode";
            this.modeCodeColumn.HeaderText = "modeCode";
            this.modeCodeColumn.Name = "modeCodeColumn";
            // 
            // modeStatusColumn
            // 
            this.modeStatusColumn.HeaderText = "";
            this.modeStatusColumn.Name = "modeStatusColumn";
            // 
            // uiDataGridView3
            // 
            this.uiDataGridView3.Columns.AddRange(new DataGridViewColumn[] {
            this.portStateColumn,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn3});
            this.uiDataGridView3.Location = new Point(500, 70);
            this.uiDataGridView3.Name = "uiDataGridView3";
            this.uiDataGridView3.Size = new Size(470, 260);
            this.uiDataGridView3.CellClick += new DataGridViewCellEventHandler(this.uiDataGridView3_CellClick);
            // 
            // portStateColumn
            // 
            this.portStateColumn.DataPropertyName = "portState";
            this.portStateColumn.HeaderText = "状态";
            this.portStateColumn.Name = "portStateColumn";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "id";
            this.dataGridViewTextBoxColumn4.HeaderText = "id";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "name";
            this.dataGridViewTextBoxColumn3.HeaderText = "name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // ItemCodeState
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox3);
            this.Controls.Add(this.uiGroupBox4);
            this.Name = "ItemCodeState";
            this.Text = "";
            this.Load += new EventHandler(this.ItemCodeState_Load);
            this.Load += new EventHandler(this.TableSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiDataGridView3)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
