using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.SessionState;

namespace TelriNia.Framework.Utility
{
    /// <summary>
    /// Captcha: a random 4-character code kept in Session["VerifyCode"] and drawn as a PNG.
    /// </summary>
    public class VerifyCode
    {
        private const string SessionKey = "VerifyCode";
        // Digits and upper-case letters without the confusable 0 O 1 I.
        private const string Characters = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        private const int Length = 4;
        private static readonly Random random = new Random();

        /// <summary>
        /// Stores a new code in the session and writes its image as the response.
        /// </summary>
        public void CreateImage(HttpContext context)
        {
            char[] code = new char[Length];
            lock (random)
            {
                for (int i = 0; i < Length; i++)
                {
                    code[i] = Characters[random.Next(Characters.Length)];
                }
            }
            context.Session[SessionKey] = new string(code);

            using (Bitmap image = new Bitmap(Length * 16 + 10, 26))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            using (MemoryStream stream = new MemoryStream())
            {
                g.Clear(Color.White);
                lock (random)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        g.DrawLine(Pens.Silver, random.Next(image.Width), random.Next(image.Height), random.Next(image.Width), random.Next(image.Height));
                    }
                    for (int i = 0; i < Length; i++)
                    {
                        g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 5 + i * 16, random.Next(4));
                    }
                }
                image.Save(stream, ImageFormat.Png);

                context.Response.ClearContent();
                context.Response.ContentType = "image/png";
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                context.Response.BinaryWrite(stream.ToArray());
            }
        }

        /// <summary>
        /// Compares code case-insensitively with the session's code, which is removed either way
        /// (one use); false when the session holds no code.
        /// </summary>
        public static bool IsValid(string code)
        {
            HttpSessionState session = HttpContext.Current.Session;
            string expected = session[SessionKey] as string;
            session.Remove(SessionKey);
            return expected != null && string.Equals(expected, code, StringComparison.OrdinalIgnoreCase);
        }
    }
}
