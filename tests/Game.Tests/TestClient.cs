using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

// The concrete GameClient comes with the start; until then the tests make one. Every abstract
// member of GameClient (627 handlers) is overridden to record its name and arguments and return
// the default value.
public static class TestClient
{
    public static readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

    public static void Record(string name, object[] args)
    {
        lock (Calls) Calls.Add((name, args));
    }

    public static List<object[]> CallsOf(GameClient client, string name)
    {
        lock (Calls) return Calls.Where(c => c.Name == name && c.Args.Length > 0 && c.Args[0] == client).Select(c => c.Args.Skip(1).ToArray()).ToList();
    }

    static readonly Type RecordingClient = Build();

    static Type Build()
    {
        var type = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("TestClients"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("TestClients").DefineType("RecordingClient", TypeAttributes.Public, typeof(GameClient));
        var record = typeof(TestClient).GetMethod(nameof(Record));
        foreach (var method in typeof(GameClient).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.IsAbstract))
        {
            var parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
            var body = type.DefineMethod(method.Name, (method.Attributes & MethodAttributes.MemberAccessMask) | MethodAttributes.Virtual | MethodAttributes.HideBySig, method.ReturnType, parameters);
            var il = body.GetILGenerator();
            // Record(name, new object[] { this, arg1, ... })
            il.Emit(OpCodes.Ldstr, method.Name);
            il.Emit(OpCodes.Ldc_I4, parameters.Length + 1);
            il.Emit(OpCodes.Newarr, typeof(object));
            for (int i = 0; i <= parameters.Length; i++)
            {
                if (i > 0 && parameters[i - 1].IsByRef) continue;
                il.Emit(OpCodes.Dup);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldarg, i);
                if (i > 0 && parameters[i - 1].IsValueType) il.Emit(OpCodes.Box, parameters[i - 1]);
                il.Emit(OpCodes.Stelem_Ref);
            }
            il.Emit(OpCodes.Call, record);
            if (method.ReturnType != typeof(void)) il.Emit(OpCodes.Ldloc, il.DeclareLocal(method.ReturnType));
            il.Emit(OpCodes.Ret);
            type.DefineMethodOverride(body, method);
        }
        return type.CreateType();
    }

    // A started client, as the program starts one: the environment with the adapter's callbacks
    // registered in the core, the configs loaded, then the client itself.
    public static GameClient Start()
    {
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        var client = (GameClient)Activator.CreateInstance(RecordingClient);
        // The concrete client creates its commerce activity manager; GameClient leaves it to it.
        client.commerceActMgr = new GameClient.CommerceActivityManager();
        client.initGameClient();
        return client;
    }

    // The callback that the core stand-in keeps for a set_* registration function.
    public static IntPtr CoreCallback(string setter)
    {
        var core = NativeLibrary.Load("libClientDll.so", typeof(GameClient).Assembly, null);
        return Marshal.ReadIntPtr(NativeLibrary.GetExport(core, setter + "_cb"));
    }
}
