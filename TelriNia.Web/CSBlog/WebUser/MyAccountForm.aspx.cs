/*
 * Sets the page's StyleSheet to the User/MyAccount.xslt path on every load.
 */
using System;
using TelriNia.Core.UI;

namespace TelriNia.Web.CSBlog.WebUser{
  public class MyAccountForm : MasterPage{
    protected void Page_Load(object sender, EventArgs e){
      this.StyleSheet = "User/MyAccount.xslt";
    }
  }
}
