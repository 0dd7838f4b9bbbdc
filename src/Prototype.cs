using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using MasterDevs.ChromeDevTools;
using MasterDevs.ChromeDevTools.Protocol.Chrome.Network;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using WebSocketSharp;

public sealed class Prototype : UIForm
{
	private IChromeProcess chromeProcess;

	private IChromeSession chromeSession;

	/// <summary>
	/// Held apart from chromeSession so one page can be driven without replacing the first session.
	/// </summary>
	private IChromeSession pageSession;

	private int count;

	private string text;

	/// <summary>
	/// Static, so every Prototype instance shares this one reference, and the form it points to
	/// stays reachable for as long as the reference holds it.
	/// </summary>
	public static Prototype gform5_0;

	public List<Struct> list_0;

	public WrapperOrderService gform4_0;

	public ComposerWatcherProperty gform1_0;

	private string status;

	private int retryCount;

	private bool isRunning;

	private CookieContainer cookieContainer;

	private HttpClient httpClient;

	private WebSocket webSocket;

	private bool isConnected;

	private List<BridgePrototypeExporter> exporters;

	private string token;

	public Dictionary<string, string> dictionary_0;

	private Dictionary<string, int> counters;

	private Dictionary<string, ConfigurationOrderFilter> filters;

	private string lastMessage;

	private int interval;

	private int delay;

	private string name;

	private Account account;

	/// <summary>
	/// Two IContainer fields are declared, this one and components, so disposing one does not
	/// dispose what was added to the other.
	/// </summary>
	private IContainer container;

	/// <summary>
	/// Fully qualified because System.Threading also has a Timer, and with both namespaces imported
	/// a bare "Timer" would not compile. This one raises Tick on the UI thread, so its handler can
	/// touch controls directly, but a slow handler freezes the window.
	/// </summary>
	private System.Windows.Forms.Timer timer_0;

	/// <summary>
	/// Public, like textBox_1, textBox_5 and textBox_14, so other classes can reach these controls
	/// through gform5_0. Renaming them or making them private affects those callers.
	/// </summary>
	public UISymbolButton uisymbolButton_0;

	private UISymbolButton uisymbolButton_1;

	private UISymbolButton uisymbolButton_2;

	private System.Windows.Forms.Panel panel_0;

	private System.Windows.Forms.TextBox textBox_0;

	public System.Windows.Forms.TextBox textBox_1;

	private System.Windows.Forms.TextBox textBox_2;

	private System.Windows.Forms.Label label_0;

	private System.Windows.Forms.Label label_1;

	private System.Windows.Forms.Label label_2;

	private System.Windows.Forms.Panel panel_1;

	private System.Windows.Forms.Panel panel_2;

	private System.Windows.Forms.PictureBox pictureBox_0;

	private System.Windows.Forms.PictureBox pictureBox_1;

	private System.Windows.Forms.PictureBox pictureBox_2;

	private System.Windows.Forms.PictureBox pictureBox_3;

	private System.Windows.Forms.PictureBox pictureBox_4;

	private System.Windows.Forms.TextBox textBox_3;

	private System.Windows.Forms.TextBox textBox_4;

	public System.Windows.Forms.TextBox textBox_5;

	private System.Windows.Forms.TextBox textBox_6;

	private System.Windows.Forms.Label label_3;

	private System.Windows.Forms.Label label_4;

	private System.Windows.Forms.Label label_5;

	private UIStyleManager uistyleManager_0;

	private System.Windows.Forms.Label label_6;

	private System.Windows.Forms.TextBox textBox_7;

	private UISwitch uiswitch_0;

	private UILabel uilabel_0;

	private UILabel uilabel_1;

	private System.Windows.Forms.Label label_7;

	private System.Windows.Forms.Label label_8;

	private System.Windows.Forms.PictureBox pictureBox_5;

	private System.Windows.Forms.PictureBox pictureBox_6;

	private System.Windows.Forms.TextBox textBox_8;

	private System.Windows.Forms.Label label_9;

	private System.Windows.Forms.TextBox textBox_9;

	private System.Windows.Forms.Label label_10;

	private UISymbolButton uisymbolButton_3;

	private System.Windows.Forms.ComboBox comboBox_0;

	private System.Windows.Forms.ComboBox comboBox_1;

	private System.Windows.Forms.TextBox textBox_10;

	private System.Windows.Forms.TextBox textBox_11;

	private System.Windows.Forms.Label label_11;

	private System.Windows.Forms.Label label_12;

	private System.Windows.Forms.Label label_13;

	private System.Windows.Forms.ComboBox comboBox_2;

	private UILabel uilabel_2;

	private UIIntegerUpDown uiintegerUpDown_0;

	private UISwitch uiswitch_1;

	private System.Windows.Forms.Label label_14;

	private System.Windows.Forms.TextBox textBox_12;

	private System.Windows.Forms.TextBox textBox_13;

	private System.Windows.Forms.Label label_15;

	private System.Windows.Forms.Label label_16;

	private System.Windows.Forms.Label label_17;

	private System.Windows.Forms.Label label_18;

	public System.Windows.Forms.TextBox textBox_14;

	private System.Windows.Forms.TextBox textBox_15;

	private IContainer components;

	private System.Windows.Forms.ComboBox comboBox1;

	private System.Windows.Forms.Label label1;

	private UISymbolButton uisymbolButton_4;

	public List<KeyValuePair<string, string>> list_3;
}
