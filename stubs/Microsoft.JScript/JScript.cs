// Stand-in for the JScript.NET engine: only the scope, engine and import members that
// 002_part/src/Test.cs calls; it runs no script.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.JScript.Vsa;

namespace Microsoft.JScript
{
    public class ScriptObject
    {
        public VsaEngine engine;
    }

    public class GlobalScope : ScriptObject
    {
        public GlobalScope(GlobalScope parent, VsaEngine engine)
        {
            this.engine = engine;
        }
    }

    public static class Import
    {
        // Fails, as an unknown namespace does, when no assembly of the engine holds a type in it.
        public static void JScriptImport(string name, VsaEngine engine)
        {
            if (!engine.AssemblyNames.Any(a => Assembly.Load(a).GetTypes().Any(t => t.Namespace == name)))
                throw new InvalidOperationException("Namespace not found: " + name);
        }
    }
}

namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        private readonly Stack<ScriptObject> scopes = new Stack<ScriptObject>();

        internal string[] AssemblyNames { get; private set; }

        public static GlobalScope CreateEngineAndGetGlobalScope(bool fast, string[] assemblyNames)
        {
            return new GlobalScope(null, new VsaEngine { AssemblyNames = assemblyNames });
        }

        public void PushScriptObject(ScriptObject scope)
        {
            scopes.Push(scope);
        }

        public ScriptObject PopScriptObject()
        {
            return scopes.Pop();
        }
    }
}
