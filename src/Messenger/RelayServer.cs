/*
 * Declares the relay-server packets, which only set a protocol number and a zero size, and two
 * client notifications that are written and queued through NetServer.
 */
using UnityEngine;
using Network;

namespace Messenger
{
    public class RELAY_SERVER_REQ_REGISTER_SERVER : PACKET
    {
        public RELAY_SERVER_REQ_REGISTER_SERVER() :base()
        {
            ptcl = 40001;
            size = 0;
        }
    }
    public class RELAY_SERVER_ANS_REGISTER_SERVER : PACKET
    {
        enum enumAnsType
        {
            FAIL_REGISTER,      
            SUCCESS_REGISTER, 
        }
        public RELAY_SERVER_ANS_REGISTER_SERVER()
            : base()
        {
            ptcl = 40002;
            size = 0;
        }
        
    }
    public class RELAY_SERVER_REQ_G3_ENDING_INFO : PACKET
    {
        public RELAY_SERVER_REQ_G3_ENDING_INFO() : base()
        {
            ptcl = 40003;
            size = 0;
        }
    }


    public class NOTIFY_CLIENT_ERROR : PACKET
    {
        public string strError;

        public NOTIFY_CLIENT_ERROR()
            : base()
        {
            ptcl = 20158;
        }

        public void SendData(ref NetServer pNetMgr)
        {
            Initialize_REQ();
            // Fifty characters become a 100-byte zero-filled UTF-16 field. A string over 49
            // characters keeps only its first 49, and a null string throws in the encoder.
            SetData(ref strError,50);
            Release_REQ(ref pNetMgr);
        }
    }

    public class NOTIFY_GUIDE_VIEW : PACKET
    {
        public int nGuide;

        public NOTIFY_GUIDE_VIEW()
            : base()
        {
            ptcl = 20156;
            nGuide = 0;
        }

        public void SendData(ref NetServer pNetMgr)
        {
            Initialize_REQ();
            // The int is written as 4 bytes, making a 12-byte packet.
            SetData(ref nGuide);
            Release_REQ(ref pNetMgr);
        }
    }
}
