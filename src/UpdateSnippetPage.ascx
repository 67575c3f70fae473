<%@ Control Language="C#" Inherits="Welririx.Core.Snippets.UpdateSnippetPage" %>
<wx:EditBox ID="NameEditBox" Binding="Snippet.Name" runat="server" />
<wx:EditBox ID="DescriptionBox" Binding="Snippet.Description" runat="server" />
