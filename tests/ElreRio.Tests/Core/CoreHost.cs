using System;
using System.IO;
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
        /// <summary>
        /// Stands in for IServiceManager: every call on the interface reaches Invoke and returns
        /// what Answer gives for that method's name.
        /// </summary>
        public class Server : DispatchProxy
        {
            public Func<string, object[], object> Answer;

            protected override object Invoke(MethodInfo method, object[] args) => Answer(method.Name, args);
        }

        class FileSQLite : ISQLite
        {
            /// <summary>
            /// A random name per host, so each host starts on an empty store.
            /// </summary>
            readonly string _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            public SQLiteConnection GetConnection(string dbName) => new SQLiteConnection(_path + dbName);
        }

        public IRepository Repository { get; }

        public CoreHost(Func<string, object[], object> answer)
        {
            var server = DispatchProxy.Create<IServiceManager, Server>();
            ((Server)(object)server).Answer = answer;
            var sqlite = new FileSQLite();
            // Still null when the locator below is set; the lambda reads the variable at each
            // call, so once the repository is built it returns that instead.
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
