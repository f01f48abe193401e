namespace SAPFEWSELib
{
	using System.Runtime.InteropServices;
	// Summary:
	//     Represents the SAP GUI SplitterContainerTarget of the SAP Frontend Scripting
	//     object model.
	[ComImport()]
	[Guid("16DB6F05-FD3C-4CB5-AF25-9CA639F01A58")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapSplitterContainerTarget
	{
		// Summary:
		//     Sets the keyboard input focus to the component.
		[DispId(32024)]
		void SetFocus();
		//
		// Summary:
		//     Globally switches indication of the component on or off on the screen.
		//
		// Parameters:
		//   On:
		//     on (=TRUE) or off (=FALSE)
		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);

		/// <summary>
		/// DumpState and the members above it keep the same DispIds in every target interface,
		/// because late-bound IDispatch calls are routed by DispId, not by name or position.
		/// </summary>
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
		/// <summary>
		/// Raise is an optional VARIANT; when it is omitted the interop layer passes a missing
		/// value and the client decides how a failed lookup is reported.
		/// </summary>
		[DispId(32029)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindById([MarshalAs(UnmanagedType.BStr)] string Id, [Optional, MarshalAs(UnmanagedType.Struct)] object Raise);
		[DispId(32026)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		/// <summary>
		/// The Ex variant takes the component type as an int instead of the type name string taken
		/// by FindByName.
		/// </summary>
		[DispId(32034)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		/// <summary>
		/// Returns a collection instead of a single component, so several matches for one name can
		/// all be reached.
		/// </summary>
		[DispId(32035)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32036)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		/// <summary>
		/// The three SelectContextMenuItem members differ only in how the item is identified: by
		/// function code, by visible text, or by a position description string.
		/// </summary>
		[DispId(34100)]
		void SelectContextMenuItem([MarshalAs(UnmanagedType.BStr)] string FunctionCode);
		[DispId(34101)]
		void SelectContextMenuItemByText([MarshalAs(UnmanagedType.BStr)] string Text);
		[DispId(34102)]
		void SelectContextMenuItemByPosition([MarshalAs(UnmanagedType.BStr)] string PositionDesc);
	}
	// Summary:
	//     Represents the SAP GUI StageTarget of the SAP Frontend Scripting object model.
	[ComImport()]
	[Guid("481BD4B0-E8CB-47D7-88BF-F37ADE2BE342")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapStageTarget
	{
		// Summary:
		//     Sets the keyboard input focus to the component.
		[DispId(32024)]
		void SetFocus();
		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
		[DispId(32029)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindById([MarshalAs(UnmanagedType.BStr)] string Id, [Optional, MarshalAs(UnmanagedType.Struct)] object Raise);
		[DispId(32026)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32034)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		[DispId(32035)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32036)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		[DispId(34100)]
		void SelectContextMenuItem([MarshalAs(UnmanagedType.BStr)] string FunctionCode);
		[DispId(34101)]
		void SelectContextMenuItemByText([MarshalAs(UnmanagedType.BStr)] string Text);
		[DispId(34102)]
		void SelectContextMenuItemByPosition([MarshalAs(UnmanagedType.BStr)] string PositionDesc);
		/// <summary>
		/// DispIds 1 to 3 belong to this interface alone; the element is named by the strId string
		/// and not by a component reference.
		/// </summary>
		[DispId(1)]
		void DoubleClick([MarshalAs(UnmanagedType.BStr)] string strId);
		[DispId(2)]
		void ContextMenu([MarshalAs(UnmanagedType.BStr)] string strId);
		/// <summary>
		/// All items go in as one BSTR, so any list must be packed into a single string before the
		/// call.
		/// </summary>
		[DispId(3)]
		void SelectItems([MarshalAs(UnmanagedType.BStr)] string strItems);
	}

	// Summary:
	//     Represents the SAP GUI StatusPaneTarget of the SAP Frontend Scripting object
	//     model.
	[ComImport()]
	[Guid("CB077A56-8DD1-414D-A948-72E5BB5BCEDB")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapStatusPaneTarget
	{
		// Summary:
		//     Sets the keyboard input focus to the component.
		[DispId(32024)]
		void SetFocus();
		/// <summary>
		/// The status pane exposes only the base members and no Find methods, so child lookups are
		/// not available through this interface.
		/// </summary>
		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
	}

	/// <summary>
	/// Represents the SAP GUI StatusbarLinkTarget of the SAP Frontend Scripting object model.
	/// </summary>
	[ComImport()]
	[Guid("9DDBD55A-8EC3-4531-80DC-9A11827830E1")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapStatusbarLinkTarget
	{
		/// <summary>Sets the keyboard input focus to the component.</summary>
		[DispId(32024)]
		void SetFocus();

		/// <summary>
		/// The InnerObject argument is optional and marshalled as a VARIANT, so callers may pass
		/// only On.
		/// </summary>
		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
		/// <summary>
		/// Press has DispId 32200, which no other interface here uses; it triggers the link itself.
		/// </summary>
		[DispId(32200)]
		void Press();
	}

	// Summary:
	//     Represents the SAP GUI StatusbarTarget of the SAP Frontend Scripting object model.
	[ComImport()]
	[Guid("B2349699-5ACB-4E07-BDC3-C39F2FF9E0BA")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapStatusbarTarget
	{
        /// <summary>
        /// This declaration must keep DispId 32024 like the other SetFocus members, even though its
        /// indentation differs.
        /// </summary>
        [DispId(32024)]
        void SetFocus();

		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
		[DispId(32029)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindById([MarshalAs(UnmanagedType.BStr)] string Id, [Optional, MarshalAs(UnmanagedType.Struct)] object Raise);
		[DispId(32026)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32034)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		[DispId(32035)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32036)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		// Summary:
		//     Causes a mouse double-click event on the status bar.
		[DispId(32750)]
		void DoubleClick();
		/// <summary>
		/// DispIds 32750 to 32752 are consecutive and unique to the status bar; reordering the
		/// members does not matter, but changing an id would call a different client action.
		/// </summary>
		[DispId(32751)]
		void ServiceRequestClick();
		[DispId(32752)]
		void CreateSupportMessageClick();
	}
	// Summary:
	//     Represents the SAP GUI TabTarget of the SAP Frontend Scripting object model.
	[ComImport()]
	[Guid("43D61F6A-338A-4613-BC3C-C795C573266E")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISapTabTarget
	{
		/// <summary>Sets the keyboard input focus to the component.</summary>
		[DispId(32024)]
		void SetFocus();
		[DispId(32039)]
		bool Visualize(bool On, [Optional, MarshalAs(UnmanagedType.Struct)] object InnerObject);
		[DispId(31194)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiCollection DumpState([MarshalAs(UnmanagedType.BStr)] string InnerObject);
		[DispId(32068)]
		void ShowContextMenu();
		[DispId(32029)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindById([MarshalAs(UnmanagedType.BStr)] string Id, [Optional, MarshalAs(UnmanagedType.Struct)] object Raise);
		[DispId(32026)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32034)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponent FindByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		[DispId(32035)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByName([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Type);
		[DispId(32036)]
		[return: MarshalAs(UnmanagedType.Interface)]
		GuiComponentCollection FindAllByNameEx([MarshalAs(UnmanagedType.BStr)] string Name, int Type);
		/// <summary>
		/// Select and ScrollToLeft use DispIds 32700 and 32701, which are specific to tabs.
		/// </summary>
		[DispId(32700)]
		void Select();
		[DispId(32701)]
		void ScrollToLeft();
	}
	// IDispatch's own IID: any dispatch object of the scripting engine casts to it; members are reached late-bound by DispId.
	[ComImport()]
	[Guid("00020400-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface GuiComponent
	{
	}
	// IDispatch's own IID: any dispatch object of the scripting engine casts to it; members are reached late-bound by DispId.
	[ComImport()]
	[Guid("00020400-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface GuiCollection
	{
	}
	// IDispatch's own IID: any dispatch object of the scripting engine casts to it; members are reached late-bound by DispId.
	[ComImport()]
	[Guid("00020400-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface GuiComponentCollection
	{
	}
}
