namespace SelraNia.Common.Logging {
    #region Using Directives

    using log4net;
    using log4net.Config;

    #endregion

    /// <summary>
    /// The log of the module: log4net, set up by the log4net section of the configuration file.
    /// </summary>
    public static class Log {
        static Log() {
            XmlConfigurator.Configure();
        }

        public static ILog GetLog() {
            return LogManager.GetLogger(typeof(Log));
        }
    }
}
