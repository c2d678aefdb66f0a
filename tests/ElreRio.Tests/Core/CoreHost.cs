using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Dorveza.Core.Definition.Interfaces.Repository;
using Dorveza.Core.Repository;
using Dorveza.Core.Services.RF;
using Microsoft.Practices.ServiceLocation;
using SQLite;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Configs;
using Zalvenia.ElreRio.Core.Services;

namespace ElreRio.Tests.Core
{
    /// <summary>
    /// The app's managers over a fresh file store and a server whose answers the test gives,
    /// method by method.
    /// </summary>
    public class CoreHost
    {
        public class Server : DispatchProxy
        {
            public Func<string, object[], object> Answer;

            protected override object Invoke(MethodInfo method, object[] args) => Answer(method.Name, args);
        }

        class FileSQLite : ISQLite
        {
            readonly string _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            public SQLiteConnection GetConnection(string dbName) => new SQLiteConnection(_path + dbName);
        }

        public IRepository Repository { get; }

        /// <summary>
        /// An implementation of T whose calls the answer takes, method by method.
        /// </summary>
        public static T Proxy<T>(Func<string, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, Server>();
            ((Server)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// The services join those the locator already gives, each under the types it is.
        /// </summary>
        public void Add(params object[] services)
        {
            var inner = ServiceLocator.Current;
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(type => services.FirstOrDefault(type.IsInstanceOfType) ?? inner.GetInstance(type)));
        }

        public CoreHost(Func<string, object[], object> answer)
        {
            var server = Proxy<IServiceManager>(answer);
            var sqlite = new FileSQLite();
            IRepository repository = null;
            var config = new ServiceConfig();
            ServiceLocator.SetLocatorProvider(() => new ServiceProviderLocator(type =>
                type == typeof(ISQLite) ? sqlite
                : type == typeof(IServiceManager) ? server
                : type == typeof(IRepository) ? repository
                : type == typeof(IServiceConfig) ? (object)config
                : null));
            Repository = repository = new ElreRioRepository();
            AppData.Instance.LoadNewUser = false;
        }
    }
}
