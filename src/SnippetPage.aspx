<%@ Page Language="C#" Inherits="Welririx.Core.Snippets.SnippetPage" %>
<wx:NavigationBar ID="NavigationBar" runat="server">
	<wx:Button ID="SaveButton" Text="Save" runat="server" />
</wx:NavigationBar>
<wx:Tree ID="SnippetTree" runat="server">
	<wx:TreeNodeWeb ID="ProductFamiliesRoot" NodeId="Root" Text="Code Snippets" MightHaveChildren="true" runat="server">
		<wx:MenuCommand ID="menuCommand1" Text="Add Category" Handler="OnAddCategory" runat="server" />
		<wx:MenuCommand ID="menuCommand2" Text="Add Code Snippet" Handler="OnAddSnippet" runat="server" />
	</wx:TreeNodeWeb>
</wx:Tree>
<wx:UserControlContainer ID="SnippetView" runat="server" />
