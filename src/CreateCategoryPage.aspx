<%@ Page Language="C#" Inherits="Welririx.Core.Snippets.CreateCategoryPage" %>
<wx:EditBox ID="NameEditBox" Binding="Category.Name" runat="server" />
<wx:EditBox ID="DescriptionBox" Binding="Category.Description" runat="server" />
<wx:UserControlContainer ID="SnippetView" runat="server" />
