/*
 * Adds a product to the online shop cart by opening a URL in the default browser, and logs an
 * error when the launch fails.
 */
using System;

namespace dradevex
{
    public class ShopAccess
    {
        public enum Products : int
        {
            ApemapSoftware = 2,
            ApemapKompassMap = 3,
            ApemapBundle = 4
        }

        public static void registerApemap()
        {
            orderProduct(Products.ApemapSoftware, 1);
        }

        public static void orderProduct(Products product, int quantity)
        {
            String url = String.Format("http://{0}/shop3/index.php?action=add_product&products_id={1}&external_qty={2}", common.ApplicationContext.me().ApemapCom, (int)product, quantity);
            int res = 33;
            try { ProcessHelper.open(url); } catch (Exception) { res = 0; }

            // Process.Start throws when no browser could be started.
            if (res <= 32)
            {
                Log.logErrorUi("Öffnen von \"" + url + "\" fehlgeschlagen!");
            }
        }
    }
}
