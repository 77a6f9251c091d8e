/*
 * Fills the Lua state with the generated wrapper classes. Bind opens the root module, then nests
 * BeginModule/EndModule pairs that mirror each C# namespace, and calls each wrapper's Register
 * inside its own namespace. The pairs must stay balanced, since each EndModule closes the most
 * recently opened module.
 */
using LuaInterface;

/// <summary>
/// Registers every generated *Wrap class with the Lua state, each inside the module tables of its
/// namespace (Game.Encoder, LorbeTro.Environment, FairyGUI.Utils.HtmlElement, ...).
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		// Opens the root module that holds every named module below, and the final EndModule
		// closes it.
		L.BeginModule(null);
		L.BeginModule("Game");
		Game_EncoderWrap.Register(L);
		Game_ExpressionHelperWrap.Register(L);
		Game_FairyLuaDelegateCopyHandlerWrap.Register(L);
		Game_FairyLuaDelegateEventCallback1Wrap.Register(L);
		Game_FairyLuaDelegateGTweenCallbackWrap.Register(L);
		Game_FairyLuaDelegateGTweenCallback1Wrap.Register(L);
		Game_FairyLuaDelegateListItemProviderWrap.Register(L);
		Game_FairyLuaDelegateListItemRendererWrap.Register(L);
		Game_FairyLuaDelegatePasteHandlerWrap.Register(L);
		Game_FairyLuaDelegateTransitionHookWrap.Register(L);
		Game_FairyLuaDelegateTransitionPlayCompleteCallBackWrap.Register(L);
		Game_FairyLuaDelegateTreeNodeCreateCellDelegateWrap.Register(L);
		Game_FairyLuaDelegateTreeNodeRenderDelegateWrap.Register(L);
		Game_FairyLuaDelegateTreeNodeWillExpandDelegateWrap.Register(L);
		L.EndModule();
		L.BeginModule("LorbeTro");
		LorbeTro_ByteBufferWrap.Register(L);
		LorbeTro_EnvironmentWrap.Register(L);
		LorbeTro_UpdaterWrap.Register(L);
		L.EndModule();
		L.BeginModule("FairyGUI");
		FairyGUI_RichTextFieldWrap.Register(L);
		FairyGUI_RotationGestureWrap.Register(L);
		// Utils is opened inside FairyGUI, so the HtmlElement wrapper ends up under
		// FairyGUI.Utils.
		L.BeginModule("Utils");
		FairyGUI_Utils_HtmlElementWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.BeginModule("System");
		L.BeginModule("Collections");
		L.BeginModule("Generic");
		// The dictionary wrapper sits three modules deep, under System.Collections.Generic. The
		// four EndModule calls after it close Generic, Collections, System and the root, in that
		// order.
		System_Collections_Generic_Dictionary_uint_FairyGUI_EmojiWrap.Register(L);
		L.EndModule();
		L.EndModule();
		L.EndModule();
		L.EndModule();
	}
}
