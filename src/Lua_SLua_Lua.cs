/*
 * Exposes SLua.Lua to Lua scripts. Each static method is a callback that Lua calls with an
 * argument stack. It takes the target object from index 1 with checkSelf and reads further
 * arguments from index 2 onward with checkType. It then calls the matching C# member, pushes any
 * result, and returns the number of values pushed. reg runs against a Lua state to build the
 * "SLua.Lua" type table, add every callback and property by name, and create the metatable with
 * the constructor.
 */
using System;


//
// class for exporting to slua
//
public class Lua_SLua_Lua:SLua.LuaObject{
    /// <summary>
    /// The stack count picks the overload. With a single value there are no user arguments, so the
    /// parameterless constructor runs. With three values, index 2 must hold an SLua.LuaState and
    /// index 3 a native pointer. Any other count, such as two, falls through to the "New object
    /// failed." error.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int constructor(IntPtr l) {
        try {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            SLua.Lua o;
            if(argc==1){
                o=new SLua.Lua();
                pushValue(l,o);
                return 1;
            }
            else if(argc==3){
                SLua.LuaState a1;
                checkType<SLua.LuaState>(l,2,out a1);
                System.IntPtr a2;
                checkType(l,3,out a2);
                o=new SLua.Lua(a1,a2);
                pushValue(l,o);
                return 1;
            }
            LuaInterface.LuaDLL.luaL_error(l,"New object failed.");
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Pushes nothing, so the Lua call receives no return values.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Dispose(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            self.Dispose();
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// A count of 2 (self plus one value) picks the single-string overload without any type test.
    /// Otherwise matchType tests the values from index 2 against the listed types. The
    /// byte[]-plus-string form is tried before the two-string form, so that order decides which
    /// wins if both match. No match raises "No matched override function to call". For example,
    /// obj:DoString("x=1") gives a count of 2, which calls DoString(string).
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int DoString(IntPtr l) {
        try {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if(argc==2){
                SLua.Lua self=(SLua.Lua)checkSelf(l);
                System.String a1;
                checkType(l,2,out a1);
                var ret=self.DoString(a1);
                pushValue(l,ret);
                return 1;
            }
            else if(matchType(l,argc,2,typeof(byte[]),typeof(string))){
                SLua.Lua self=(SLua.Lua)checkSelf(l);
                byte[] a1;
                checkType(l,2,out a1);
                System.String a2;
                checkType(l,3,out a2);
                var ret=self.DoString(a1,a2);
                pushValue(l,ret);
                return 1;
            }
            else if(matchType(l,argc,2,typeof(string),typeof(string))){
                SLua.Lua self=(SLua.Lua)checkSelf(l);
                System.String a1;
                checkType(l,2,out a1);
                System.String a2;
                checkType(l,3,out a2);
                var ret=self.DoString(a1,a2);
                pushValue(l,ret);
                return 1;
            }
            LuaInterface.LuaDLL.luaL_error(l,"No matched override function to call");
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Has no count check: only index 2 is read as the path, and any further arguments are ignored.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int DoFile(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.DoFile(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// GetNumber, GetString, GetTable and GetFunction share one shape. Each reads a string name
    /// from index 2 and pushes the C# result as the single return value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetNumber(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.GetNumber(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetString(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.GetString(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetTable(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.GetTable(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int GetFunction(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self.GetFunction(a1);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Reads a LuaFunction at index 2 and an object array at index 3. Index 4 goes through
    /// SLua.LuaDelegation.checkDelegate rather than checkType, because that helper turns the Lua
    /// value into a System.Action.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SafeCall(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            SLua.LuaFunction a1;
            checkType(l,2,out a1);
            System.Object[] a2;
            checkType(l,3,out a2);
            System.Action a3;
            SLua.LuaDelegation.checkDelegate(l,4,out a3);
            var ret=self.SafeCall(a1,a2,a3);
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_luaState(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            pushValue(l,self.luaState);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// The new value sits at index 2 because index 1 holds the object. The setter returns 0 because
    /// an assignment yields nothing.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int set_luaState(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            SLua.LuaState v;
            checkType<SLua.LuaState>(l,2,out v);
            self.luaState=v;
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// reg registers this getter with a null setter, so Handle can only be read from Lua.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int get_Handle(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            pushValue(l,self.Handle);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// Bridges the C# string indexer: the key at index 2 goes to self[...] and the result is
    /// pushed.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int getItem(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            var ret=self[a1];
            pushValue(l,ret);
            return 1;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// The value at index 3 is read as System.Object, so it is stored under the string key at index
    /// 2 without a narrower type check.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int setItem(IntPtr l) {
        try {
            SLua.Lua self=(SLua.Lua)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            System.Object a2;
            checkType<System.Object>(l,3,out a2);
            self[a1]=a2;
            return 0;
        }
        catch(Exception e) {
            LuaInterface.LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }

    /// <summary>
    /// getTypeTable opens the "SLua.Lua" table before the addMember calls fill it.
    /// createTypeMetatable comes last and attaches the constructor callback and the C# type. Both
    /// properties pass true as the final flag; luaState gets a getter and setter, while Handle gets
    /// only a getter.
    /// </summary>
    static public void reg(IntPtr l) {
        getTypeTable(l,"SLua.Lua");
        addMember(l,Dispose);
        addMember(l,DoString);
        addMember(l,DoFile);
        addMember(l,GetNumber);
        addMember(l,GetString);
        addMember(l,GetTable);
        addMember(l,GetFunction);
        addMember(l,SafeCall);
        addMember(l,getItem);
        addMember(l,setItem);
        addMember(l,"luaState",get_luaState,set_luaState,true);
        addMember(l,"Handle",get_Handle,null,true);
        createTypeMetatable(l,constructor, typeof(SLua.Lua));
    }
}
