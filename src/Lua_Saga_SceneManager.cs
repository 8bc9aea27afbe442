/*
 * Exposes Saga.SceneManager to Lua scripts through SLua. Each static wrapper reads the manager
 * from Lua stack slot 1 with checkSelf, converts the remaining slots into C# arguments, calls the
 * matching SceneManager member, pushes any result and returns how many values it pushed. An
 * exception thrown by the call becomes a Lua error carrying the exception text. reg then fills the
 * "Saga.SceneManager" type table with these wrappers and the Instance and CurrentScene properties,
 * and builds its metatable with MonoBehaviour as the parent type.
 */
using System;
using SLua;
using System.Collections.Generic;
using Saga;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no state: every member is static and works only on the Lua state pointer l it is handed.
/// </summary>
public class Lua_Saga_SceneManager : SLua.LuaObject
{
    public Lua_Saga_SceneManager()
    {
    }
    /// <summary>
    /// MonoPInvokeCallback marks each wrapper as a native-callable LuaCSFunction, which
    /// ahead-of-time Mono builds need before a static method can be handed to the Lua C library.
    /// Here slot 2 must hold a Lua function, which checkDelegate wraps as an Action before it
    /// reaches the manager; nothing is pushed back.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RegisterOnUpdate(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Action a12;
            LuaDelegation.checkDelegate(l, 2, out a12);
            self.RegisterOnUpdate(a12);
            return 0;
        }
        catch (Exception e)
        {
            // luaL_error raises a Lua error with the full exception text, stack trace included, so
            // the Lua caller sees the failure as a script error rather than a C# exception.
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// With a colon call such as mgr:LoadScene(id, data), slot 1 is mgr, slot 2 the SceneId enum
    /// value and slot 3 an arbitrary object passed along as data; the bool result is pushed and 1
    /// is returned, so Lua receives exactly one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadScene(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            System.Object a2;
            checkType(l, 3, out a2);
            System.Boolean v = self.LoadScene(a1, a2);
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadSceneByScheme(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            System.Boolean v = self.LoadSceneByScheme(a1);
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Slot 2 is converted by checkType into a Dictionary with string keys and string values before
    /// the manager sees it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadSceneByParams(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            System.Collections.Generic.Dictionary<System.String, System.String> a1;
            checkType(l, 2, out a1);
            System.Boolean v = self.LoadSceneByParams(a1);
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int BackScene(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            System.Boolean v = self.BackScene();
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetDisposable(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            System.IDisposable a1;
            checkType(l, 2, out a1);
            self.SetDisposable(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ClearSceneList(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            self.ClearSceneList();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int IsStoredSceneData(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            System.Boolean v = self.IsStoredSceneData(a1);
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// IsStoredSceneData, StoreSceneData, RemoveSceneData and LoadSceneData all key on the SceneId
    /// read from slot 2; this one also takes the object to keep from slot 3 and pushes nothing
    /// back.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StoreSceneData(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            System.Object a2;
            checkType(l, 3, out a2);
            self.StoreSceneData(a1, a2);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int RemoveSceneData(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            self.RemoveSceneData(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Whatever object the manager holds for that SceneId is pushed back as a single Lua value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadSceneData(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            System.Object v = self.LoadSceneData(a1);
            pushValue(l, v);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int InitializeLua(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            var ret = self.InitializeLua();
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetCurrentSceneName(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            var ret = self.GetCurrentSceneName();
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int GetSceneName(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            Saga.SceneManager.SceneId a1;
            checkEnum(l, 2, out a1);
            var ret = self.GetSceneName(a1);
            pushValue(l, ret);
            return 1;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Static getter: it reads no self from the stack and pushes SceneManager.Instance directly,
    /// which is why reg registers it with the instance flag false.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Instance(IntPtr l)
    {
        try
        {
            pushValue(l,Saga.SceneManager.Instance);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_CurrentScene(IntPtr l)
    {
        try
        {
            Saga.SceneManager self = (Saga.SceneManager)checkSelf(l);
            // pushEnum hands Lua the enum's underlying int, so scripts see a number, not a name; a
            // scene id whose value is 3 reaches Lua as 3.
            pushEnum(l,(int)self.CurrentScene);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// getTypeTable opens the table that the following addMember calls fill, and
    /// createTypeMetatable finishes it, so the three steps run in this order.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "Saga.SceneManager");
        addMember(l, RegisterOnUpdate);
        addMember(l, LoadScene);
        addMember(l, LoadSceneByScheme);
        addMember(l, LoadSceneByParams);
        addMember(l, BackScene);
        addMember(l, SetDisposable);
        addMember(l, ClearSceneList);
        addMember(l, IsStoredSceneData);
        addMember(l, StoreSceneData);
        addMember(l, RemoveSceneData);
        addMember(l, LoadSceneData);
        addMember(l, InitializeLua);
        addMember(l, GetCurrentSceneName);
        addMember(l, GetSceneName);
        // Named entries take a getter, a setter (null here leaves the property read-only from Lua)
        // and an instance flag: Instance is static (false), while CurrentScene is read off an
        // object (true).
        addMember(l, "Instance",get_Instance,null,false);
        addMember(l, "CurrentScene",get_CurrentScene,null,true);
        // Naming MonoBehaviour as the parent type links this metatable to that base type's
        // bindings, so Lua lookups for members not listed here can fall through to them.
        createTypeMetatable(l,null, typeof(Saga.SceneManager),typeof(UnityEngine.MonoBehaviour));
    }
}
