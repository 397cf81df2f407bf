/*
 * Converts text between a packed form, where each space becomes "<br>", and an unpacked form,
 * where each "<br>" becomes a space again.
 */
using System;
using Family.FamilySysChamber;

namespace Family.FamilySysChamber
{
    public class FamilyChamberPredefine
    {
        /// <summary>
        /// 打包解包转义符
        /// </summary>
        public static string StringPackageFunc(bool pack,string content)
        {
            if (pack)
            {
                content = content.Replace(" ", "<br>");
            }
            else
            {
                // Unpacking also turns any "<br>" that was already in the text into a space, so a
                // pack-then-unpack round trip is not always exact.
                content = content.Replace("<br>", " ");
            }

            return content;
        }
    }
}
