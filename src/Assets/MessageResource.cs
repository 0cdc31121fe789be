/*
 * Holds constant user-facing tip strings shown when a page opens, the application or core fails, a
 * plugin crashes, or a process terminates.
 */
namespace Style.Assets
{
    public static class MessageResource
    {
        //增加一个网页时的提示
        public const string LoadingTip = "正在打开新页面...";
        public const string AppErrorTip = "出现未知异常，请稍后再试.";
        public const string CoreErrorTip = "内核初始化失败,请稍后再试.";
        public const string OnPluginCrashedTip = "插件加载失败,请稍后重试.";
        public const string ProcessTerminatedTip = "加载出现异常，请重新打开新页面.";
    }
}
