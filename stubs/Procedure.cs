// Stand-in for the runtime's procedure base and class loader that src/ imports (GeneXus.Procedure,
// GeneXus.Metadata), and the namespaces that src/ names only in using lines, declared empty.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using GeneXus.Application;

namespace GeneXus.Procedure
{
   public abstract class GXProcedure
   {
      protected IGxContext context;
      protected bool IsMain;

      public abstract void initialize( );

      public abstract void cleanup( );

      // The host goes on running after a procedure; there is no application to end here.
      protected void exitApplication( )
      {
      }

      // The callback runs under the culture of the thread that wraps it.
      public static WaitCallback PropagateCulture( WaitCallback callback )
      {
         CultureInfo culture = CultureInfo.CurrentCulture;
         CultureInfo uiCulture = CultureInfo.CurrentUICulture;
         return state =>
         {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
            callback(state);
         };
      }
   }
}

namespace GeneXus.Metadata
{
   public static class ClassLoader
   {
      // Builds ns.className from the named assembly, or from the loaded ones where no assembly has that name,
      // and invokes the method; out and ref values come back in args.
      public static void Execute( string assemblyName, string ns, string className, Object[] constructorArgs, string methodName, Object[] args )
      {
         string typeName = ns + "." + className;
         Type type = null;
         try
         {
            type = Assembly.Load(assemblyName).GetType(typeName);
         }
         catch ( FileNotFoundException )
         {
         }
         foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
         {
            type ??= assembly.GetType(typeName);
         }
         type.GetMethod(methodName).Invoke(Activator.CreateInstance(type, constructorArgs), args);
      }
   }
}

namespace GeneXus.Web { }
namespace GeneXus.Security { }
namespace GeneXus.Services { }
namespace GeneXus.Data.NTier.ADO { }
namespace GeneXus.Data.NTier.ADO.MSSQLServer { }
namespace GeneXus.Http.Server { }
namespace GeneXus.Http.Client { }
namespace GxClasses.Web { }
