/*
 * Converts strings to and from fixed-width UTF-16 fields, and shows debug text in a scene object.
 */
using System.Text;
using System;

namespace Network
{
    static class NetUtil
    {
        /// <summary>
        /// sLength counts bytes, and the result is zero-filled. Encoded text longer than sLength −
        /// 2 is cut to sLength − 2 bytes, so the last two stay zero; for sLength 32, a 20-character
        /// string (40 bytes) keeps 15 characters.
        /// </summary>
        public static byte[] StringToByteArrayUniCode(string strData, int sLength)
        {
            byte[] aData = new byte[sLength];

            UnicodeEncoding uEncode = new UnicodeEncoding();
            byte[] pBytes = uEncode.GetBytes(strData);

            if (pBytes.Length > sLength - 2)
                Buffer.BlockCopy(pBytes, 0, aData, 0, aData.Length - 2);
            else
                Buffer.BlockCopy(pBytes, 0, aData, 0, pBytes.Length);
            return aData;
        }
        public static string ByteArrayToStringUniCode(byte[] aData)
        {
            UnicodeEncoding uEncode = new UnicodeEncoding();
            char[] pChar = uEncode.GetChars(aData);

            // Decoding stops at the first zero character. When that is the first character, or the
            // array is empty, the result is null rather than an empty string.
            string strReturn = null;
            for (int i = 0; i < pChar.Length; i++)
            {
                if (pChar[i] == 0x00) 
                    break;
                strReturn += pChar[i];
            }
            return strReturn;
        }
    }

    public class NetTest : UnityEngine.MonoBehaviour
    {
        bool m_bDebugMode = true;

        public NetTest()
        {
            if (m_bDebugMode == false)
                return;
        }

        public void SetTestMessage(string msg)
        {
            if (m_bDebugMode == false)
                return;

            UnityEngine.GameObject temp = null;
            try
            {
                temp = UnityEngine.GameObject.Find("TestMessage");
            }
            catch(System.Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
                return;
            }
            if (temp == null)
                return;
            
            // Messages are appended while the text is under 200 characters; after that it restarts
            // with the newest message.
            if (temp.guiText.text.Length < 200)
            {
                temp.guiText.text += " :: ";
                temp.guiText.text += msg;
            }
            else
            {
                temp.guiText.text = msg;
            }
            UnityEngine.Debug.Log(msg);
        }
    }
}
