/*
 * Renders the favourites page. It writes the page's script bundle and sets the title, and adds a
 * ready handler that opens the compact favourites tab when the request is flagged as compact. It
 * then writes a one-step heading list and fills a FavouriteContent div with the output of either
 * the cards or the table child action, chosen by a view flag.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;

namespace ASP
{
    public class _Page_Views_Favourites_Index_cshtml : WebViewPage<object>
    {
        public override void Execute()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
            Write(Scripts.Render("~/bundles/favourites/index"));
            WriteLiteral("\r\n\r\n");

            ViewBag.Title = "Favorites";

            WriteLiteral("\r\n\r\n");
            WriteLiteral("\r\n\r\n");

            // The dynamic value is tested directly, so at run time it must be a bool; null or any
            // other type throws.
            if (ViewBag.IsRequestForCompact)
            {
                WriteLiteral("    <script>\r\n" +
                             "        $(document)\r\n" +
                             "            .ready(function () {\r\n" +
                             "                $('#compact-favorites-tab').tab('show');\r\n" +
                             "            });\r\n" +
                             "    </script>\r\n");
            }

            WriteLiteral("\r\n<ol class=\"steps\">\r\n" +
                         "    <li class=\"current\">\r\n" +
                         "        <a role=\"heading\" aria-level=\"1\">Favorites</a>\r\n" +
                         "    </li>\r\n" +
                         "</ol>\r\n\r\n");

            // Convert.ToBoolean also accepts a string such as "true" here.
            if (Convert.ToBoolean(ViewBag.favouriteCardView))
            {
                WriteLiteral("    <div id=\"FavouriteContent\">");
                // Both branches wrap the child action in the same FavouriteContent div, so only
                // the inner markup differs.
                Write(Html.Action("FavouriteCards"));
                WriteLiteral("</div>\r\n");
            }
            else
            {
                WriteLiteral("    <div id=\"FavouriteContent\">");
                Write(Html.Action("FavouriteTable"));
                WriteLiteral("</div>\r\n");
            }
        }
    }
}
