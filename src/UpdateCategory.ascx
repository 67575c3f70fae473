<%@ Control Language="C#" Inherits="Welririx.Core.Snippets.UpdateCategory" %>
<wx:EditBox ID="NameEditBox" Binding="Category.Name" runat="server" />
<wx:EditBox ID="DescriptionBox" Binding="Category.Description" runat="server" />
