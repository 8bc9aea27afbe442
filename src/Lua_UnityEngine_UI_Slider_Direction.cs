/*
 * Registers the Slider direction enum in Lua under its full name, binding each of its four names
 * to an integer from 0 to 3.
 */
using System;
public class Lua_UnityEngine_UI_Slider_Direction : SLua.LuaObject {
    public Lua_UnityEngine_UI_Slider_Direction() {
    }
    public static void reg(IntPtr l) {
        SLua.LuaObject.getEnumTable(l, "UnityEngine.UI.Slider.Direction");
        SLua.LuaObject.addMember(l, (Int32)0, "LeftToRight");
        SLua.LuaObject.addMember(l, (Int32)1, "RightToLeft");
        SLua.LuaObject.addMember(l, (Int32)2, "BottomToTop");
        SLua.LuaObject.addMember(l, (Int32)3, "TopToBottom");
        // Removes the top Lua stack value once all members are added.
        LuaInterface.LuaDLL.lua_pop(l, 1);
    }
}
