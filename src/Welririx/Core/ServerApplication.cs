using System;
using System.Linq;
using Welririx.Core.Business;

namespace Welririx.Core
{
    /// <summary>The application's services: configuration, strings, the clock and new components.</summary>
    public static class ServerApplication
    {
        private static readonly ConfigContext s_ConfigContext = new ConfigContext();
        private static readonly StringResources s_Strings = new StringResources();

        public static ConfigContext ConfigContext
        {
            get { return s_ConfigContext; }
        }

        public static StringResources Strings
        {
            get { return s_Strings; }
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
            return Activator.CreateInstance(type);
        }

        /// <summary>A new component of the class that implements the interface (IAccount: Account).</summary>
        public static T NewComponent<T>()
        {
            Type type = typeof(T).Assembly.GetTypes().First(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t)
                && (t.Name == typeof(T).Name.Substring(1) || !typeof(T).IsInterface));
            return (T)Activator.CreateInstance(type);
        }
    }
}
