namespace Style.Controls
{
    /// <summary>
    /// Shared status guarding the owner-chain minimize and restore walks.
    /// </summary>
    public enum EnumWindowStatus
    {
        /// <summary>
        /// 在运行
        /// </summary>
        None = 0,
        /// <summary>
        /// 改变状态
        /// </summary>
        ChangeStatus = 1
    }
}
