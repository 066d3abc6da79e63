using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does. Launch runs a test body in a new load of the game's assemblies, so every
/// static starts fresh as in a new start of the app; only the saved files stay between launches of one test.
/// </summary>
public static class GameRun
{
    const string DataKey = "game.tests.data";

    /// <summary>
    /// Runs body (a lambda without captures) as one start of the app.
    /// </summary>
    public static void Launch(Action body)
    {
        var context = new AppContextLoad();
        try
        {
            var tests = context.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location);
            var method = (MethodInfo)tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true), null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    /// <summary>
    /// Boots on an empty data folder, as a first start after install.
    /// </summary>
    public static void NewInstall()
    {
        AppContext.SetData(DataKey, Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Boot();
    }

    /// <summary>
    /// Boots on the data the last NewInstall made.
    /// </summary>
    public static void Boot()
    {
        Host.PersistentDataPath = (string)AppContext.GetData(DataKey);
        BootScene.Build();
        Host.Frames(2);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// A serialized field of a scene object, as the inspector shows it.
    /// </summary>
    public static T Field<T>(object owner, string name)
    {
        return SceneBuilder.Get<T>(owner, name);
    }

    /// <summary>
    /// Clicks the button held in a serialized field of the component, then runs a frame.
    /// </summary>
    public static void Click(object owner, string buttonField)
    {
        Field<UnityEngine.UI.Button>(owner, buttonField).onClick.Invoke();
        Host.Frame();
    }

    class AppContextLoad : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            var fresh = new[] { "Game", "Stubs", "Example", "Game.Tests" };
            return fresh.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }
    }
}
