using System;
using System.Linq;
using Welririx.Core.Business;

namespace Welririx.Core
{
    /// <summary>The application's services: configuration, strings, the clock and new components.</summary>
    public static class ServerApplication
    {
        private static readonly ConfigContext s_ConfigContext = new ConfigContext();

        public static ConfigContext ConfigContext
        {
            get { return s_ConfigContext; }
        }

        private static readonly StringResources s_Strings = new StringResources();

        /// <summary>The program's strings (App_Data/Strings.txt), as the applets ask for them.</summary>
        public static StringResources Strings
        {
            get { return s_Strings; }
        }

        /// <summary>System settings: the culture of dates and numbers, and the most rows a lookup shows unpaged.</summary>
        public static class SysConfig
        {
            public static System.Globalization.CultureInfo Culture
            {
                get { return System.Globalization.CultureInfo.CurrentCulture; }
            }

            public const int MaximumUnPagedLookups = 500;
        }

        public static Data.SchemaLoader GetSchemaLoader(object provider)
        {
            return new Data.SchemaLoader(provider);
        }

        /// <summary>The user that work done on the system's behalf runs as: the system administrator.</summary>
        public static Security.SignedInUser AdministratorCredentials
        {
            get { return Security.SignedInUser.Current; }
        }

        /// <summary>Runs the event handler (a formula of the host's formula engine) of a key. The
        /// formula engine is not part of this program: the answer says it is not available.</summary>
        public static Result InvokeSpecificEvent(int handlerKey, object user, ref object result, object[] args)
        {
            result = null;
            return new Result(null, 0, ResultSeverity.Error, LocalStrings.Load("AppletNotAvailable", "formula " + handlerKey));
        }

        public static DateTime GetDateNow()
        {
            return DateTime.Now;
        }

        public static DateTime GetDateToday()
        {
            return DateTime.Today;
        }

        /// <summary>A new, empty component or collection of a moniker (its full class name).</summary>
        public static object NewComponent(string moniker, object user = null)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(moniker, false)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new ArgumentException("No component " + moniker);
            object component = Activator.CreateInstance(type);
            if (component is IComponent)
                ((IComponent)component).UserInfo = user as Security.SignedInUser;
            return component;
        }

        /// <summary>A new component of the class that implements the interface (IAccount: Account).</summary>
        public static T NewComponent<T>()
        {
            return (T)NewComponent(typeof(T));
        }

        /// <summary>A new component of the class that implements the interface type.</summary>
        public static object NewComponent(Type type)
        {
            Type component = type.Assembly.GetTypes().First(t => !t.IsAbstract && type.IsAssignableFrom(t)
                && (t.Name == type.Name.Substring(1) || !type.IsInterface));
            return Activator.CreateInstance(component);
        }
    }
}
