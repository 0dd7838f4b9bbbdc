using System.Runtime.CompilerServices;

/// <summary>
/// 配置走件单的过滤条件类。
/// </summary>
public sealed class ConfigurationOrderFilter
{
    /// <summary>
    /// These three stay null after the parameterless constructor until their setters run, so each
    /// getter can return null.
    /// </summary>
    private string project;
    private string orderStatus;
    private string merchant;

    /// <summary>
    /// 初始化 <see cref="ConfigurationOrderFilter"/> 类的新实例。
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConfigurationOrderFilter()
    {
    }

    /// <summary>
    /// 初始化 <see cref="ConfigurationOrderFilter"/> 类的新实例。
    /// </summary>
    /// <param name="project">项目</param>
    /// <param name="orderStatus">订单状态</param>
    /// <param name="merchant">接单商家</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConfigurationOrderFilter(string project,
                                    string orderStatus,
                                    string merchant)
    {
        // Each argument is stored as given, with no null, empty or trim check, and the setters
        // behave the same way.
        this.project = project;
        this.orderStatus = orderStatus;
        this.merchant = merchant;
    }

    /// <summary>
    /// 获取项目。
    /// </summary>
    /// <returns>The <see cref="T:System.String"/>。</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetProject() => this.project;

    /// <summary>
    /// 设置项目。
    /// </summary>
    /// <param name="project">项目</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetProject(string project) => this.project = project;

    /// <summary>
    /// 获取订单状态。
    /// </summary>
    /// <returns>The <see cref="T:System.String"/>。</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetOrderStatus() => this.orderStatus;

    /// <summary>
    /// 设置订单状态。
    /// </summary>
    /// <param name="orderStatus">订单状态</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetOrderStatus(string orderStatus) => this.orderStatus = orderStatus;

    /// <summary>
    /// 获取接单商家。
    /// </summary>
    /// <returns>The <see cref="T:System.String"/>。</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetMerchant() => this.merchant;

    /// <summary>
    /// 设置接单商家。
    /// </summary>
    /// <param name="merchant">接单商家</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMerchant(string merchant) => this.merchant = merchant;

    /// <summary>
    /// RevertCandidate
    /// </summary>
    /// <returns>The <see cref="T:System.Boolean"/>。</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool RevertCandidate()
    {
        // Static and reads no field, so every filter gets the same result, which is always true.
        return true;
    }

    /// <summary>
    /// WriteSchema
    /// </summary>
    /// <returns>The <see cref="T:System.Boolean"/>。</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool WriteSchema()
    {
        // Always true as well; it writes nothing and touches no instance state.
        return true;
    }
}
