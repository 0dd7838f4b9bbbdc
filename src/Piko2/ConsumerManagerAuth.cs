/*
 * Holds five string and six integer values behind get/set method pairs, with no checks or logic of
 * its own. The values are set either all at once through the ten-argument constructor or one by
 * one through the setters.
 */
using System;
using System.Net.Http;

namespace Piko2
{
    public sealed class ConsumerManagerAuth
    {

        /// <summary>
        /// Strings stay null and integers zero until a constructor or setter assigns them.
        /// </summary>
        private String Auth,Token, AuthId ,TestToken;
        private int ActiveTime, NumLimit, Conn;

        /// <summary>
        /// TestToken2 is the only field the ten-argument constructor leaves unset; it is filled
        /// only through setTestToken2.
        /// </summary>
        private String TestToken2;
        private int QueueConfigId, BandWidth, ConnId;
        /// <summary>
        /// Leaves every field at its default, so each value must come from a setter.
        /// </summary>
        public ConsumerManagerAuth()
        {
        }
        /// <summary>
        /// Parameters share the field names, so each assignment needs this. to reach the field
        /// instead of the parameter.
        /// </summary>
        public ConsumerManagerAuth(String Auth, String Token,String AuthId, int ActiveTime, int NumLimit, int Conn, String TestToken, int QueueConfigId, int BandWidth, int ConnId)
        {
            this.Auth = Auth;
            this.Token = Token;
            this.AuthId = AuthId;
            this.ActiveTime = ActiveTime;
            this.NumLimit = NumLimit;
            this.Conn = Conn;
            this.TestToken = TestToken;
            this.QueueConfigId = QueueConfigId;
            this.BandWidth = BandWidth;
            this.ConnId = ConnId;
        }

        public String getAuth()
        {
            return Auth;
        }

        public void setAuth(String Auth)
        {
            this.Auth = Auth;
        }

        public String getToken()
        {
            return Token;
        }

        public void setToken(String Token)
        {
            this.Token = Token;
        }

        public String getAuthId()
        {
            return AuthId;
        }

        public void setAuthId(String AuthId)
        {
            this.AuthId = AuthId;
        }


        public int getActiveTime()
        {
            return ActiveTime;
        }

        public void setActiveTime(int ActiveTime)
        {
            this.ActiveTime = ActiveTime;
        }

        public int getNumLimit()
        {
            return NumLimit;
        }

        public void setNumLimit(int NumLimit)
        {
            this.NumLimit = NumLimit;
        }

        public int getConn()
        {
            return Conn;
        }

        public void setConn(int Conn)
        {
            this.Conn = Conn;
        }

        public String getTestToken()
        {
            return TestToken;
        }

        public void setTestToken(String TestToken)
        {
            this.TestToken = TestToken;
        }

        public int getQueueConfigId()
        {
            return QueueConfigId;
        }

        public void setQueueConfigId(int QueueConfigId)
        {
            this.QueueConfigId = QueueConfigId;
        }

        public int getBandWidth()
        {
            return BandWidth;
        }

        public void setBandWidth(int BandWidth)
        {
            this.BandWidth = BandWidth;
        }

        public int getConnId()
        { return ConnId; }

        public void setConnId(int ConnId)
        { this.ConnId = ConnId; }

        public String getTestToken2()
        { return TestToken2; }

        /// <summary>
        /// Like the other setters, it stores the value as given, null included.
        /// </summary>
        public void setTestToken2(String TestToken2)
        { this.TestToken2 = TestToken2; }
    }
}
