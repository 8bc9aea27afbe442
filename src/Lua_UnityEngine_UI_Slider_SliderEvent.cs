/*
 * Exposes the Slider event type to Lua: reg registers the float event wrapper, then builds this
 * type's metatable with constructor as the factory.
 */
using System;
public class Lua_UnityEngine_UI_Slider_SliderEvent : SLua.LuaObject {
    public Lua_UnityEngine_UI_Slider_SliderEvent() {
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int constructor(IntPtr l) {
        try {
            var o = new UnityEngine.UI.Slider.SliderEvent();
            SLua.LuaObject.pushValue(l, o);
            // One result: the new event pushed above.
            return 1;
        } catch (Exception e) {
            // Any .NET exception from construction is raised as a Lua error carrying its text.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            return 0;
        }
    }
    public static void reg(IntPtr l) {
        // Registered first because the metatable below names it as the base type.
        SLua.LuaUnityEvent_float.reg(l);
        SLua.LuaObject.getTypeTable(l, "UnityEngine.UI.Slider.SliderEvent");
        SLua.LuaObject.createTypeMetatable(l, constructor, typeof(UnityEngine.UI.Slider.SliderEvent), typeof(SLua.LuaUnityEvent_float));
    }
}
