/*
 * Exposes Saga.SoundPlayer to Lua through SLua. Each static wrapper takes the player from Lua
 * stack slot 1, converts slots 2 onward into arguments by position, calls the player and returns
 * how many values it pushed back. PlaySE is the only wrapper that chooses an overload, inspecting
 * argument types to pick either a string name or an SE enum. Property wrappers come in get_/set_
 * pairs that read or assign one member. Exceptions become Lua errors with the exception text. reg
 * builds the "Saga.SoundPlayer" type table and names MonoBehaviour as its parent type.
 */
using System;
using SLua;
using System.Collections.Generic;
using Saga;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Carries no state of its own; all members are static wrappers over the Lua state pointer they
/// receive.
/// </summary>
public class Lua_Saga_SoundPlayer : SLua.LuaObject
{
    public Lua_Saga_SoundPlayer()
    {
    }
    /// <summary>
    /// Wrappers returning 0 push nothing, so the Lua call yields no value; those returning 1 push
    /// exactly one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int ResetSceneResource(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.ResetSceneResource();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Slots 2, 3 and 4 are converted into a list of BGM values, a list of SE values and a list of
    /// strings, in that order, so Lua must pass all three positionally; the player's result is
    /// pushed back as one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PreloadSceneResource(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Collections.Generic.List<Saga.SoundPlayer.BGM> a1;
            checkType(l, 2, out a1);
            System.Collections.Generic.List<Saga.SoundPlayer.SE> a2;
            checkType(l, 3, out a2);
            System.Collections.Generic.List<System.String> a3;
            checkType(l, 4, out a3);
            var ret = self.PreloadSceneResource(a1, a2, a3);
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
    /// checkEnum reads the BGM from slot 2 as an integer and turns it into the enum, so Lua passes
    /// the numeric value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SetBGM(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            Saga.SoundPlayer.BGM a1;
            checkEnum(l, 2, out a1);
            self.SetBGM(a1);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StopBGM(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.StopBGM();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayButtonOK(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.PlayButtonOK();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayButtonCancel(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.PlayButtonCancel();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Two C# overloads share the one Lua name, so the wrapper picks one by the types actually on
    /// the stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlaySE(IntPtr l)
    {
        try
        {
            // argc counts the whole stack including self; player:PlaySE("click", go) gives argc 3,
            // and matchType compares the values from slot 2 onward with the listed parameter
            // types.
            int argc = LuaDLL.lua_gettop(l);
            if (matchType(l, argc, 2, typeof(string), typeof(UnityEngine.GameObject))){
                Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                UnityEngine.GameObject a2;
                checkType(l, 3, out a2);
                self.PlaySE(a1, a2);
                return 0;
            }
            else if (matchType(l, argc, 2, typeof(Saga.SoundPlayer.SE), typeof(UnityEngine.GameObject))){
                Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
                Saga.SoundPlayer.SE a1;
                checkEnum(l, 2, out a1);
                UnityEngine.GameObject a2;
                checkType(l, 3, out a2);
                self.PlaySE(a1, a2);
                return 0;
            }
            else{
                // If neither parameter list matches, a Lua error is raised and neither overload is
                // called.
                LuaDLL.luaL_error(l,"No matched override function to call");
                return 0;
            }
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayVoice(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            UnityEngine.GameObject a2;
            checkType(l, 3, out a2);
            self.PlayVoice(a1, a2);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int StopVoice(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.StopVoice();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Four positional arguments in slots 2 to 5: an int, a VoiceType enum, a bool and a
    /// GameObject; Lua must supply them in that order.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int PlayCharacterVoice(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Int32 a1;
            checkType(l, 2, out a1);
            Saga.CharacterConst.VoiceType a2;
            checkEnum(l, 3, out a2);
            System.Boolean a3;
            checkType(l, 4, out a3);
            UnityEngine.GameObject a4;
            checkType(l, 5, out a4);
            self.PlayCharacterVoice(a1, a2, a3, a4);
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int LoadVolumeSetting(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.LoadVolumeSetting();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int SaveVolumeSetting(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            self.SaveVolumeSetting();
            return 0;
        }
        catch (Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_enabledSE(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            pushValue(l,self.enabledSE);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setters read the new value from slot 2, with slot 1 holding the player, and return 0 because
    /// an assignment gives Lua no result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_enabledSE(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Boolean v;
            checkType(l, 2, out v);
            self.enabledSE = v;
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Static getter: it reads no self and pushes SoundPlayer.Instance, matching the false instance
    /// flag it gets in reg.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Instance(IntPtr l)
    {
        try
        {
            pushValue(l,Saga.SoundPlayer.Instance);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_currentBGM(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            // pushEnum passes the BGM as its underlying int, so Lua comparisons against currentBGM
            // must use the numeric value.
            pushEnum(l,(int)self.currentBGM);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MasterVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            pushValue(l,self.MasterVolume);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Slot 2 is read as a System.Single, so a Lua number such as 0.5 arrives as 0.5f; the wrapper
    /// does no range check of its own and assigns the value straight to the property.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MasterVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Single v;
            checkType(l, 2, out v);
            self.MasterVolume = v;
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_BackgroundMusicVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            pushValue(l,self.BackgroundMusicVolume);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_BackgroundMusicVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Single v;
            checkType(l, 2, out v);
            self.BackgroundMusicVolume = v;
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_SoundEffectVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            pushValue(l,self.SoundEffectVolume);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_SoundEffectVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Single v;
            checkType(l, 2, out v);
            self.SoundEffectVolume = v;
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_VoiceVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            pushValue(l,self.VoiceVolume);
            return 1;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_VoiceVolume(IntPtr l)
    {
        try
        {
            Saga.SoundPlayer self = (Saga.SoundPlayer)checkSelf(l);
            System.Single v;
            checkType(l, 2, out v);
            self.VoiceVolume = v;
            return 0;
        }
        catch(Exception e)
        {
            LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// getTypeTable opens the table that the addMember calls below fill, and createTypeMetatable
    /// finishes it, so the three steps run in this order.
    /// </summary>
    public static void reg(IntPtr l)
    {
        getTypeTable(l, "Saga.SoundPlayer");
        addMember(l, ResetSceneResource);
        addMember(l, PreloadSceneResource);
        addMember(l, SetBGM);
        addMember(l, StopBGM);
        addMember(l, PlayButtonOK);
        addMember(l, PlayButtonCancel);
        addMember(l, PlaySE);
        addMember(l, PlayVoice);
        addMember(l, StopVoice);
        addMember(l, PlayCharacterVoice);
        addMember(l, LoadVolumeSetting);
        addMember(l, SaveVolumeSetting);
        // enabledSE gets both a getter and a setter, so Lua can assign it; Instance and currentBGM
        // get null setters and stay read-only.
        addMember(l, "enabledSE",get_enabledSE,set_enabledSE,true);
        addMember(l, "Instance",get_Instance,null,false);
        addMember(l, "currentBGM",get_currentBGM,null,true);
        // Each of the four volume properties pairs its get_ wrapper with its set_ wrapper and is
        // flagged as an instance member, because both read the player from slot 1.
        addMember(l, "MasterVolume",get_MasterVolume,set_MasterVolume,true);
        addMember(l, "BackgroundMusicVolume",get_BackgroundMusicVolume,set_BackgroundMusicVolume,true);
        addMember(l, "SoundEffectVolume",get_SoundEffectVolume,set_SoundEffectVolume,true);
        addMember(l, "VoiceVolume",get_VoiceVolume,set_VoiceVolume,true);
        // Naming MonoBehaviour as the parent type links this metatable to that base type's
        // bindings, so members not listed here can be looked up through it.
        createTypeMetatable(l,null, typeof(Saga.SoundPlayer),typeof(UnityEngine.MonoBehaviour));
    }
}
