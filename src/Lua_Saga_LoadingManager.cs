/*
 * Exposes Saga.LoadingManager to Lua scripts with the same callback pattern. Instance methods take
 * the manager from index 1 with checkSelf and convert arguments from index 2 onward. A call that
 * returns a value pushes it and returns 1; a void call returns 0. Exceptions are passed to
 * luaL_error with their text. The WEIGHT_FILE_* values and Instance are read from the type itself,
 * without checkSelf. reg builds the "Saga.LoadingManager" table and creates a metatable with no
 * constructor callback and UnityEngine.MonoBehaviour as the second type.
 */
using System;
using System.Collections.Generic;


//
// class for exporting to slua
//
public class Lua_Saga_LoadingManager:SLua.LuaObject{
    /// <summary>
    /// Takes no arguments beyond self and pushes whatever LotType returns as one value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int LotType(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            var ret=self.LotType();
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads an Int32 from index 2, passes it on, and pushes the method's result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int LotDispItemsWithType(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Int32 a1;
            checkType(l,2,out a1);
            var ret=self.LotDispItemsWithType(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a bool from index 2. The call is void, so no values are returned to Lua.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetLoadingAnimation(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Boolean a1;
            checkType(l,2,out a1);
            self.SetLoadingAnimation(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Stack order matches the C# parameters: a float at index 2, then a bool at index 3. For
    /// example, manager:FadeIn(0.5, true) gives a1 = 0.5f and a2 = true.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int FadeIn(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Single a1;
            checkType(l,2,out a1);
            System.Boolean a2;
            checkType(l,3,out a2);
            self.FadeIn(a1,a2);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Uses the same float-then-bool layout as FadeIn, from indices 2 and 3.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int FadeOut(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Single a1;
            checkType(l,2,out a1);
            System.Boolean a2;
            checkType(l,3,out a2);
            self.FadeOut(a1,a2);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads one bool from index 2 and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int FadeOutWithDownloading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Boolean a1;
            checkType(l,2,out a1);
            self.FadeOutWithDownloading(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads the status string from index 2 and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetTextStatus(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            self.SetTextStatus(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads one bool from index 2 and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetProgressOverride(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Boolean a1;
            checkType(l,2,out a1);
            self.SetProgressOverride(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads two Int32 values from indices 2 and 3 and passes them in that order. For example,
    /// manager:SetDownloadingProgress(3, 10) calls SetDownloadingProgress(3, 10).
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetDownloadingProgress(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Int32 a1;
            checkType(l,2,out a1);
            System.Int32 a2;
            checkType(l,3,out a2);
            self.SetDownloadingProgress(a1,a2);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// ChangeNext and ChangePrev read nothing beyond self and push nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ChangeNext(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.ChangeNext();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ChangePrev(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.ChangePrev();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a single float from index 2 and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ShowLoading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Single a1;
            checkType(l,2,out a1);
            self.ShowLoading(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// ForceHideLoading and HideLoading are separate C# methods, each reached through its own
    /// callback. Both take only self.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ForceHideLoading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.ForceHideLoading();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int HideLoading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.HideLoading();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads no arguments beyond self and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int FinishFading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.FinishFading();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads no arguments beyond self and returns nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ResetMasters(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            self.ResetMasters();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// The value at index 2 must convert to Dictionary&lt;string, object&gt;. checkType performs
    /// that conversion from the Lua value before SetServerMaster sees it.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetServerMaster(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            System.Collections.Generic.Dictionary<string,System.Object> a1;
            checkType(l,2,out a1);
            self.SetServerMaster(a1);
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads the static LoadingManager.WEIGHT_FILE_BASE without checkSelf, so no manager needs to
    /// be on the stack. The other three WEIGHT_FILE_* getters work the same way.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_WEIGHT_FILE_BASE(IntPtr l) {
        try {
            pushValue(l,Saga.LoadingManager.WEIGHT_FILE_BASE);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_WEIGHT_FILE_CHARACTER(IntPtr l) {
        try {
            pushValue(l,Saga.LoadingManager.WEIGHT_FILE_CHARACTER);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_WEIGHT_FILE_TIPS(IntPtr l) {
        try {
            pushValue(l,Saga.LoadingManager.WEIGHT_FILE_TIPS);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_WEIGHT_FILE_EVENT(IntPtr l) {
        try {
            pushValue(l,Saga.LoadingManager.WEIGHT_FILE_EVENT);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Instance getter: checkSelf supplies the manager, and its isFadeing value is pushed.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_isFadeing(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            pushValue(l,self.isFadeing);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Pushes the manager's serverMasterLastLoagingTime as one value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_serverMasterLastLoagingTime(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            pushValue(l,self.serverMasterLastLoagingTime);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Static getter: pushes LoadingManager.Instance without reading anything from the stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_Instance(IntPtr l) {
        try {
            pushValue(l,Saga.LoadingManager.Instance);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Pushes the manager's IsShowLoading as one value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_IsShowLoading(IntPtr l) {
        try {
            Saga.LoadingManager self=(Saga.LoadingManager)checkSelf(l);
            pushValue(l,self.IsShowLoading);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Methods are added first, then properties. Every property here has a null setter, so all of
    /// them are read-only from Lua.
    /// </summary>
    static public void reg(IntPtr l) {
        getTypeTable(l,"Saga.LoadingManager");
        addMember(l,LotType);
        addMember(l,LotDispItemsWithType);
        addMember(l,SetLoadingAnimation);
        addMember(l,FadeIn);
        addMember(l,FadeOut);
        addMember(l,FadeOutWithDownloading);
        addMember(l,SetTextStatus);
        addMember(l,SetProgressOverride);
        addMember(l,SetDownloadingProgress);
        addMember(l,ChangeNext);
        addMember(l,ChangePrev);
        addMember(l,ShowLoading);
        addMember(l,ForceHideLoading);
        addMember(l,HideLoading);
        addMember(l,FinishFading);
        addMember(l,ResetMasters);
        addMember(l,SetServerMaster);
		// The final flag is false for the four WEIGHT_FILE_* values and for Instance, whose
		// getters read statics. It is true for isFadeing, serverMasterLastLoagingTime and
		// IsShowLoading, whose getters go through checkSelf.
		addMember(l,"WEIGHT_FILE_BASE",get_WEIGHT_FILE_BASE,null,false);
		addMember(l,"WEIGHT_FILE_CHARACTER",get_WEIGHT_FILE_CHARACTER,null,false);
		addMember(l,"WEIGHT_FILE_TIPS",get_WEIGHT_FILE_TIPS,null,false);
		addMember(l,"WEIGHT_FILE_EVENT",get_WEIGHT_FILE_EVENT,null,false);
        addMember(l,"isFadeing",get_isFadeing,null,true);
        addMember(l,"serverMasterLastLoagingTime",get_serverMasterLastLoagingTime,null,true);
        addMember(l,"Instance",get_Instance,null,false);
        addMember(l,"IsShowLoading",get_IsShowLoading,null,true);
        // null takes the place of the constructor callback that other bindings pass. The extra
        // type argument names UnityEngine.MonoBehaviour alongside Saga.LoadingManager.
        createTypeMetatable(l,null, typeof(Saga.LoadingManager),typeof(UnityEngine.MonoBehaviour));
    }
}
