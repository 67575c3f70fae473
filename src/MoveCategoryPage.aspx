<%@ Page Language="C#" Inherits="Welririx.Core.Snippets.MoveCategoryPage" %>
<wx:Tree ID="SnippetTree" runat="server">
	<wx:TreeNodeWeb ID="ProductFamiliesRoot" NodeId="Root" Text="Code Snippets" MightHaveChildren="true" runat="server" />
</wx:Tree>
