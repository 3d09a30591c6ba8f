using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;

using Rc_lsCL.Common;
namespace Rc_lsCL.Network
{
    /// <summary>
    /// 네트워크 유틸리티.
    /// </summary>
    class NT_TcpIp
    {
        
        /// <summary>
        /// 딜리미터.
        /// </summary>
        public static string Delimiter
        {
            get
            {
                return "/";
            }
        }

        /// <summary>
        /// 바디 딜리미터.
        /// </summary>
        public static string sBodyDelimiter
        {
            get
            {
                return ",";
            }
        }

        /// <summary>
        /// The socket is created with the instance; after TcpDisconnect sets it to null, a later
        /// TcpConnect on the same instance creates a new one.
        /// </summary>
        private Socket inSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        private string inRegUid = "";   //<summary>등록 UID</summary>
        private string inUserId = "";     //<summary>사용자 ID</summary>
        private string inCstmId = "";     //<summary>고객 ID</summary>

        /// <summary>
        /// Static and shared by all instances, it starts empty, so GetNlbURL finds nothing and
        /// TcpConnect returns false until NT_NlbURL has been called on some instance.
        /// </summary>
        private static Dictionary<string, string> inNlbUrlTbl = new Dictionary<string, string>();
        private static int                        inNlbPt     = 15123;

        /// <summary>
        /// 등록 UID.
        /// </summary>
        public string sRegUid
        {
            get
            {
                return this.inRegUid;
            }
            set
            {
                this.inRegUid = value;
            }
        }

        /// <summary>
        /// 사용자 ID. 
        /// </summary>
        public string sUserId
        {
            get
            {
                return this.inUserId;
            }
            set
            {
                this.inUserId = value;
            }
        }

        /// <summary>
        /// 고객 ID.
        /// </summary>
        public string sCstmId
        {
            get
            {
                return this.inCstmId;
            }
            set
            {
                this.inCstmId = value;
            }
        }

        /// <summary>
        /// 패킷 구조체.
        /// </summary>
        public PacketStruct psData = new PacketStruct();

        /// <summary>
        /// TCP 연결.
        /// </summary>
        /// <returns>true = 연결 성공.</returns>
        public bool TcpConnect()
        {
            // The configured web address must match a table key exactly, including any trailing
            // slash; the table lists both forms for the addresses that carry a path.
            string sHostName = GetNlbURL( Rc_lsCL.Properties.Settings.Default.WebUrl );
            Program.Log.LG_Log( "TcpConnect()" + sHostName + "," + inNlbPt.ToString() );
            // An unknown address has already shown an error message inside GetNlbURL, so this only
            // reports failure to the caller.
            if( sHostName.Equals( string.Empty ) )
            {
                return false;
            }
            if ( inSocket == null )
            {
                inSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
            }
            // Connect throws on failure rather than returning a status, so a server that cannot be
            // reached is caught here and reported as false.
            try
            {
                inSocket.Connect( sHostName, inNlbPt );
            }
            catch ( SocketException ex )
            {
                Program.Log.LG_Log( "TcpConnect() " + ex.Message );
                return false;
            }
            if ( inSocket == null )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// TCP 연결 해제.
        /// </summary>
        /// <returns>true = 연결 해제 성공.</returns>
        public bool TcpDisconnect()
        {
            Program.Log.LG_Log( "TcpDisconnect()" );
            if ( inSocket == null )
            {
                return true;
            }

            // The close opcode is sent before the socket is closed so the server sees an orderly
            // end of session rather than a dropped connection; a socket that is not connected
            // is only closed.
            if ( inSocket.Connected )
            {
                SendPacket( TcpInfo.OC_CLOSE );
            }

            if ( inSocket != null )
            {
                inSocket.Close();
            }
            inSocket = null;
            // The registration UID is cleared with the connection, so a later session must
            // register again.
            inRegUid = string.Empty;
            return true;
        }

        /// <summary>
        /// 초기 업로드.
        /// </summary>
        /// <returns>true = 성공.</returns>
        public bool UploadInitial()
        {
            return true;
        }

        /// <summary>
        /// TCP 경로 생성.
        /// </summary>
        /// <param name="sPath">기본 경로.</param>
        /// <param name="args">추가 경로.</param>
        /// <returns>생성된 경로.</returns>
        public static string MakeTcpPathPlus( string sPath, params string[] args )
        {
            // Empty arguments are skipped, so no doubled delimiter appears; for example ("A", "",
            // "B") gives "A/B".
            for ( int i1 = 0; i1 < args.Length; i1++ )
            {
                if ( !args[ i1 ].Equals( string.Empty ) )
                {
                    sPath += Delimiter;
                    sPath += args[ i1 ];
                }
            }
            return sPath;
        }

        /// <summary>
        /// 바디 데이터 생성.
        /// </summary>
        /// <param name="args">바디 항목.</param>
        /// <returns>생성된 바디 데이터.</returns>
        public static string MakeTcpBodyData( params string[] args )
        {
            Program.Log.LG_Log( "MakeTcpBodyData(String sPath, params String[] args)" );
            string sBody = "";
            for ( int i1 = 0; i1 < args.Length; i1++ )
            {
                // An empty item adds nothing, but a non-empty item still appends a comma whenever
                // any item follows it, so ("A", "B", "") gives "A,B," with a trailing comma.
                if ( !args[ i1 ].Equals( string.Empty ) )
                {
                    sBody += args[ i1 ];
                    if ( i1 + 1 < args.Length )
                    {
                        sBody += sBodyDelimiter;
                    }
                }
            }
            return sBody;
        }

        /// <summary>
        /// 클라이언트 IP.
        /// </summary>
        /// <returns>IPv4 주소.</returns>
        public string GetClient_IP()
        {
            return Client_IP;
        }

        /// <summary>
        /// 클라이언트 IP.
        /// </summary>
        private static string Client_IP
        {
            get
            {
                IPHostEntry oHost = Dns.GetHostEntry( Dns.GetHostName() );
                string sIp = string.Empty;
                // When the host has several IPv4 addresses, the last one listed wins; with none,
                // an empty string is returned.
                for ( int i1 = 0; i1 < oHost.AddressList.Length; i1++ )
                {
                    if ( oHost.AddressList[ i1 ].AddressFamily == AddressFamily.InterNetwork )
                    {
                        sIp = oHost.AddressList[ i1 ].ToString();
                    }
                }
                Program.Log.LG_Log( "Client_IP : " + sIp );
                return sIp;
            }
        }

        /// <summary>
        /// 패킷 생성.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <returns>생성된 패킷.</returns>
		private static String MakeTcpPacket(String strOpcode)
		{
			Program.Log.LG_Log("MakeTcpPacket(String strOpcode)" + strOpcode);

			// The header is fixed width: 15 version, 6 down code, 15 and 6 reserved, then opcode,
			// subcode, response flag, timeout, result and body type. With two-character codes this
			// is 61 characters, matching the offsets SetPacketStruct reads, so values longer than
			// their padded width shift every later field.
			String strMakeString = String.Format("{0,-15}", Rc_lsCL.Properties.Settings.Default.LastVersion);  //응용프로그램 버전
            strMakeString += String.Format("{0,-6}", Rc_lsCL.Properties.Settings.Default.DownCode);
            strMakeString += String.Format("{0,-15}", " ");                     //준비
            strMakeString += String.Format("{0,-6}", " ");                     //준비
            strMakeString += strOpcode;                                         //오퍼레이션코드
            strMakeString += TcpInfo.SC_REQUEST;                                //서브코드
            strMakeString += TcpInfo.RF_RESPYES;                                //응답여부
            strMakeString += TcpInfo.TIME_OUT;                                  //타임아웃
            strMakeString += TcpInfo.RV_NULL;                                   //응답값
            strMakeString += TcpInfo.BT_PACKET;                                 //Data Body Type
            // A body length of "0000" marks a packet with no body, making the header 65 characters
            // in total.
            strMakeString += String.Format("{0:d4}", 0);                          //Body Data 길이

            // 패킷 길이 전송
            String strSendPacket_Tmp = String.Format("{0:d4}", System.Text.Encoding.UTF8.GetByteCount(strMakeString)) + strMakeString;
            Program.Log.LG_Log("MakeSendPacket(String strMesg)" + strSendPacket_Tmp);

            return strSendPacket_Tmp;
		}

        /// <summary>
        /// 패킷 생성.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <param name="strMesg">바디 스트링.</param>
        /// <returns>생성된 패킷.</returns>
        private static String MakeTcpPacket(String strOpcode, String strMesg)
        {
            Program.Log.LG_Log("MakeTcpPacket(String strOpcode, String strMesg)" + strOpcode + "," + strMesg);
            String strMakeString = String.Format("{0,-15}", Rc_lsCL.Properties.Settings.Default.LastVersion);  //응용프로그램 버전
            strMakeString += String.Format("{0,-6}", Rc_lsCL.Properties.Settings.Default.DownCode);
            strMakeString += String.Format("{0,-15}", " ");                     //준비
            strMakeString += String.Format("{0,-6}", " ");                     //준비
            strMakeString += strOpcode;                                         //오퍼레이션코드
            strMakeString += TcpInfo.SC_REQUEST;                                //서브코드
            strMakeString += TcpInfo.RF_RESPYES;                                //응답여부
            strMakeString += TcpInfo.TIME_OUT;                                  //타임아웃
            strMakeString += TcpInfo.RV_NULL;                                   //응답값
            strMakeString += TcpInfo.BT_PACKET;                                 //Data Body Type
            // The body length is in UTF-8 bytes, not characters, so a multi-byte body is counted
            // correctly; a body above 9999 bytes overflows the 4-digit field.
            strMakeString += String.Format("{0:d4}", System.Text.Encoding.UTF8.GetByteCount(strMesg));  //Body Data 길이
            strMakeString += strMesg;                                           //Body Data

            // 패킷 길이 전송
            // 패킷 전체 길이로 계산해야하므로, Body만큼의 길이를 계산해서 추가
            String strSendPacket = String.Format("{0:d4}", System.Text.Encoding.UTF8.GetByteCount( strMakeString )) + strMakeString;
            Program.Log.LG_Log( "MakeSendPacket(String strMesg)" + strSendPacket );

            return strSendPacket;
        }

        /// <summary>
        /// 패킷 전송.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <returns>true = 전송 성공.</returns>
		public bool SendPacket(String strOpcode)
		{
			Program.Log.LG_Log("SendPacket(String strOpcode)" + strOpcode);

			String strSendPacket = MakeTcpPacket(strOpcode);
			
			Byte[] btSData = System.Text.Encoding.UTF8.GetBytes(strSendPacket);
            if (inSocket != null)
			{
				// The return value of Send is not checked, so this method reports true even when
				// nothing was sent.
				inSocket.Send(btSData);
			}

			return true;
		}

        /// <summary>
        /// 패킷 전송.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <param name="strBodyData">바디 스트링.</param>
        /// <returns>true = 전송 성공.</returns>
        public bool SendPacket(String strOpcode, String strBodyData)
        {
            Program.Log.LG_Log("SendPacket(String strOpcode, String strMesg)" + strOpcode + strBodyData);
            String strSendPacket = MakeTcpPacket(strOpcode, strBodyData);

            Byte[] btSData = System.Text.Encoding.UTF8.GetBytes( strSendPacket );
            if (inSocket != null)
            {
                inSocket.Send(btSData);
            }

            return true;
        }

        #region IF - String + FileStream

        /// <summary>
        /// Order matters: the file name packet is sent first, then a 10-digit decimal size, then
        /// the raw bytes, all on the same stream with no reply awaited between them.
        /// </summary>
        public bool SendFile( String sFrFile, String sToFile )
        {
            Program.Log.LG_Log( "SendFile(String sFrFile, String sToFile)" + sFrFile + "," + sToFile );
            if ( !SendPacket( TcpInfo.OC_SENDFNAME, sToFile ) )
            {
                return false;
            }

            //-- ↓ 현재 파일 사이즈 구하기
            using ( FileStream oFile = new FileStream(sFrFile, FileMode.Open, FileAccess.Read) )
            {
                int        iLen  = (int)oFile.Length;
                //-- ↓ 파일 사이즈 보내기  
                // The size is padded to exactly 10 ASCII digits, so the receiver can read a fixed 10
                // bytes before the data.
                String strSize = String.Format( "{0:d10}", iLen );
                byte[] btSData1 = System.Text.Encoding.UTF8.GetBytes( strSize );
                if (inSocket != null)
                {
                    inSocket.Send(btSData1);
                }

                // One extra pass is always made; for a 2048-byte file this is 3 reads, and the last
                // ReadBytes returns an empty array, sending nothing.
                int        iR1       = iLen / 1024 + 1;
                BinaryReader oFileR = new BinaryReader(oFile);

                for ( int i1 = 0; i1 < iR1; i1++ )
                {
                    byte[] btSData = oFileR.ReadBytes( 1024 );
                    if ( inSocket != null )
                    {
                        inSocket.Send( btSData );
                    }
                }
                oFileR.Close();
            }
            return true;
        }
        #endregion IF - String + FileStream

        /// <summary>
        /// 패킷 수신.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <returns>수신된 패킷.</returns>
        public String RecvPacket(String strOpcode)
        {
            Program.Log.LG_Log("RecvPacket(String strOpcode)" + strOpcode);

            string strPacket = "";
            Byte[] btSData = new Byte[1025];
            Byte[] btSData1 = new Byte[1025];

            Program.Log.LG_Log("btSData=" + btSData);
            if (this.inSocket != null)
            {
                int nrdataLen;
                // A single Receive may return only part of a reply or more than one; the reply is
                // taken as whatever arrived in this call, at most 1025 bytes.
                nrdataLen = this.inSocket.Receive(btSData1);
                Program.Log.LG_Log("nRdataLen=" + nrdataLen);
        
                //----------------------------------------------------
                // Only the bytes received are decoded, so multi-byte UTF-8 content is cut by its
                // byte count.
                strPacket = System.Text.Encoding.UTF8.GetString(btSData1, 0, nrdataLen);
            }    
            return strPacket;
        }

        /// <summary>
        /// 패킷 수신.
        /// </summary>
        /// <param name="strOpcode">Opcode 스트링.</param>
        /// <param name="sRegUid">등록 UID.</param>
        /// <returns>수신된 패킷.</returns>
        public String RecvPacket(String strOpcode, String sRegUid)
        {
            Program.Log.LG_Log("RecvPacket(String strOpcode, String sRegUid)" + strOpcode + "," + sRegUid);

            // The request packet is built and logged but not sent here; only the reply is read.
            String strSPacket = MakeTcpPacket(strOpcode, sRegUid);
            Program.Log.LG_Log("strSPacket=" + strSPacket);

            string strPacket  = "";
            Byte[] btSData1   = new Byte[1025];

            Byte[] btSData    = System.Text.Encoding.UTF8.GetBytes(strSPacket);
            Program.Log.LG_Log("btSData=" + btSData);
      
            if (this.inSocket != null)
            {
                int nrdataLen;
                nrdataLen = this.inSocket.Receive(btSData1);
                strPacket = System.Text.Encoding.UTF8.GetString(btSData1, 0, nrdataLen);
            }
      
            return strPacket;
        }

        /// <summary>
        /// Version 파일 수신.
        /// </summary>
        /// <returns>true = 수신 성공.</returns>
        public bool RecvVersionFile()
        {
            Program.Log.LG_Log("RecvVersionFile()");

            // The reply is read without sending a request first, so the server must already have
            // been asked by an earlier call.
            String strPacket = RecvPacket(TcpInfo.OC_RECVFNAME);
      
            if ( strPacket.Length == 0 )
            {
                return false;
            }

            PacketStruct psData = new PacketStruct();

            if( !SetPacketStruct( strPacket, psData ) )
            {
                return false;
            }

            // Known error codes show a message and stop here; any other code, including OK and
            // READY, passes on.
            if( !DispayTcpResult( psData.sResult ) )
            {
                Program.Log.LG_Log("失敗:DispayTcpResult() ");
                return false;
            }

            // An empty body means there is no file to fetch, which counts as success.
            if( psData.sBodydata.Length == 0 )
            {
                return true;
            }
      
            if( !psData.sResult.Equals( TcpInfoRlt.RT_READY ) )
            {
                return false;
            }

            // The file name is the part SetRecvInfo splits out after the first 8 characters;
            // SetRecvInfo throws when the body is shorter than 8.
            RecvInfo recvInfo = SetRecvInfo( psData.sBodydata );
            String   sFilename=recvInfo.sFilename;
            Byte[]   btSData = new Byte[ 10 ];
            //------------------------------------------------------
            // The 10 size digits may arrive in several parts.
            int nrdataLen = 0;
            while ( nrdataLen < btSData.Length )
            {
                int iR1 = inSocket.Receive( btSData, nrdataLen, btSData.Length - nrdataLen, SocketFlags.None );
                if ( iR1 == 0 )
                {
                    return false;
                }
                nrdataLen += iR1;
            }
            string str1 = System.Text.Encoding.UTF8.GetString( btSData );
            //------------------------------------------------------
            int iLen = int.Parse( str1 );
            int iF1 = 0;

            Byte[] btSData1 = new Byte[ 256 ];
            string sAppPath = Rc_lsCL.Properties.Settings.Default.InstallPath;

            Directory.CreateDirectory( sAppPath );

            String sDownFile = sAppPath + "\\" + sFilename;

            // The name comes from the server, so it is checked to stay inside the install folder;
            // a name such as "..\x.exe" is refused before any file is created.
            if( !IsInsideFolder( sAppPath, sDownFile ) )
            {
                Program.Log.LG_Log( "strTgtFilename = " + sDownFile );
                return false;
            }

            using ( FileStream   oFileW = new FileStream( sDownFile, FileMode.Create, FileAccess.Write ) )
            using ( BinaryWriter oFile  = new BinaryWriter( oFileW ) )
            {
                // Reading continues until the announced size is reached, and no Receive asks for
                // bytes beyond that size; a connection closed before it fails the download.
                while( iLen > iF1 )
                {
                    nrdataLen = inSocket.Receive( btSData1, Math.Min( btSData1.Length, iLen - iF1 ), SocketFlags.None );
                    if ( nrdataLen == 0 )
                    {
                        return false;
                    }
                    oFile.Write( btSData1, 0, nrdataLen );
                    iF1 = iF1 + nrdataLen;
                }

                oFile.Close();
            }

            FileInfo oFileInfo = new FileInfo( sDownFile );
            if( !oFileInfo.Exists )
            {
                Program.Log.LG_Log( "strTgtFilename = " + sDownFile );
                return false;
            }

            return true;
        }

        /// <summary>
        /// 경로가 기본 폴더 안에 있는지 확인.
        /// </summary>
        /// <param name="sBase">기본 폴더.</param>
        /// <param name="sPath">확인할 경로.</param>
        /// <returns>true = 기본 폴더 안.</returns>
        private static bool IsInsideFolder( string sBase, string sPath )
        {
            // A separator is appended to the base so that a sibling such as "C:\App2" does not
            // match a base of "C:\App".
            string sBaseFull = Path.GetFullPath( sBase ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
            string sFull     = Path.GetFullPath( sPath );
            return sFull.StartsWith( sBaseFull, StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// 수신 정보 설정.
        /// </summary>
        /// <param name="strData">바디 데이터.</param>
        /// <returns>수신 정보.</returns>
        public RecvInfo SetRecvInfo( string strData )
        {
            RecvInfo recvInfo = new RecvInfo();
            recvInfo.sInsurNo  = strData.Substring( 0, 8 );
            recvInfo.sFilename = strData.Substring( 8 );
            return recvInfo;
        }

        /// <summary>
        /// 패킷 구조체 설정.
        /// </summary>
        /// <param name="sPacket">수신 패킷.</param>
        /// <param name="psData">패킷 구조체.</param>
        /// <returns>true = 성공.</returns>
        public bool SetPacketStruct( string sPacket, PacketStruct psData )
        {
            Program.Log.LG_Log( "SetPacketStruct(String sPacket)" + sPacket );
            psData.Packetlen = sPacket.Substring( 0, 4 );
            psData.CVersion  = sPacket.Substring( 4, 15 );
            psData.CPrepare  = sPacket.Substring( 19, 6 );
            psData.SVersion  = sPacket.Substring( 25, 15 );
            psData.SPrepare  = sPacket.Substring( 40, 6 );
            psData.Opcode    = sPacket.Substring( 46, 2 );
            psData.Subcode   = sPacket.Substring( 48, 2 );
            psData.RespFlag  = sPacket.Substring( 50, 2 );
            psData.Timeout   = sPacket.Substring( 52, 4 );
            psData.sResult   = sPacket.Substring( 56, 4 );
            psData.sBodytype = sPacket.Substring( 60, 1 );
            psData.sBodylen  = sPacket.Substring( 61, 4 );
            // Offsets mirror the header built by MakeTcpPacket: 4 length, 15, 6, 15, 6, then
            // 2+2+2+4+4+1+4 ending at 65. The reply must be at least 65 characters or Substring
            // throws; the body is taken from the rest, not from sBodylen.
            psData.sBodydata = sPacket.Substring( 65, sPacket.Length - 65 );
            DspPacketStruct( psData );
            return true;
        }

        /// <summary>
        /// 패킷 구조체 로그 출력.
        /// </summary>
        /// <param name="psData">패킷 구조체.</param>
        /// <returns>true = 성공.</returns>
        private bool DspPacketStruct( PacketStruct psData )
        {
            Program.Log.LG_Log( "DspPacketStruct(PacketStruct psData)" + psData );
            Program.Log.LG_Log( "psData.Packetlen = " + psData.Packetlen );
            Program.Log.LG_Log( "psData.CVersion  = " + psData.CVersion );
            Program.Log.LG_Log( "psData.Cprepare  = " + psData.CPrepare );
            Program.Log.LG_Log( "psData.SVersion  = " + psData.SVersion );
            Program.Log.LG_Log( "psData.SPrepare  = " + psData.SPrepare );
            Program.Log.LG_Log( "psData.Opcode    = " + psData.Opcode );
            Program.Log.LG_Log( "psData.Subcode   = " + psData.Subcode );
            Program.Log.LG_Log( "psData.RespFlag  = " + psData.RespFlag );
            Program.Log.LG_Log( "psData.Timeout   = " + psData.Timeout );
            Program.Log.LG_Log( "psData.sResult   = " + psData.sResult );
            Program.Log.LG_Log( "psData.sBodytype = " + psData.sBodytype );
            Program.Log.LG_Log( "psData.sBodylen  = " + psData.sBodylen );
            Program.Log.LG_Log( "psData.sBodydata = " + psData.sBodydata );
            return true;
        }

        /// <summary>
        /// MD5 해시 생성.
        /// </summary>
        /// <param name="input">입력 스트링.</param>
        /// <returns>16진수 해시 스트링.</returns>
        public string CreateMD5Hash( string input )
        {
            MD5 md5 = MD5.Create();
            // ASCII encoding turns non-ASCII characters into '?', so this hash differs from
            // GetMd5Hash, which uses UTF-8, for such input.
            byte[] btInput = System.Text.Encoding.ASCII.GetBytes( input );
            byte[] btHash  = md5.ComputeHash( btInput );
            StringBuilder sb = new StringBuilder();
            for ( int i1 = 0; i1 < btHash.Length; i1++ )
            {
                sb.Append( btHash[ i1 ].ToString( "x2" ) );
            }
            return sb.ToString();
        }

        /// <summary>
        /// MD5 해시 생성.
        /// </summary>
        /// <param name="md5Hash">MD5 객체.</param>
        /// <param name="input">입력 스트링.</param>
        /// <returns>16진수 해시 스트링.</returns>
        private static string GetMd5Hash( MD5 md5Hash, string input )
        {
            byte[] btHash = md5Hash.ComputeHash( System.Text.Encoding.UTF8.GetBytes( input ) );
            StringBuilder sb = new StringBuilder();
            for ( int i1 = 0; i1 < btHash.Length; i1++ )
            {
                sb.Append( btHash[ i1 ].ToString( "x2" ) );
            }
            return sb.ToString();
        }

        /// <summary>
        /// TCP 결과 표시.
        /// </summary>
        /// <param name="sResult">결과 코드.</param>
        /// <returns>true = 정상.</returns>
        public bool DispayTcpResult( string sResult )
        {
            Program.Log.LG_Log( "DispayTcpResult()" + sResult );
            // Only the listed codes count as failures; RT_OK, RT_READY, RT_TIMEOUT,
            // RT_PASSWORD_ERR and any code not listed return true.
            if ( sResult.Equals( TcpInfoRlt.RT_NOTUSER ) )
            {
                Program.Message.CM_Show( CM_DspMsgId.WMSG014 );
            }
            else if ( sResult.Equals( TcpInfoRlt.RT_ROUTER_ERROR )
                   || sResult.Equals( TcpInfoRlt.RT_SYSTEM_ERROR )
                   || sResult.Equals( TcpInfoRlt.RT_MSGKEY_ERROR )
                   || sResult.Equals( TcpInfoRlt.RT_PACKET_ERROR )
                   || sResult.Equals( TcpInfoRlt.RT_TCPSENDERROR )
                   || sResult.Equals( TcpInfoRlt.RT_TCPREADERROR )
                   || sResult.Equals( TcpInfoRlt.RT_BODYLENERROR )
                   || sResult.Equals( TcpInfoRlt.RT_RLTPACKET_ER )
                   || sResult.Equals( TcpInfoRlt.RT_INFODATA_ERR )
                   || sResult.Equals( TcpInfoRlt.RT_VALIDTIME_ER )
                   || sResult.Equals( TcpInfoRlt.RT_OPCODE_ERROR )
                   || sResult.Equals( TcpInfoRlt.RT_CHECKDATE_ER )
                   || sResult.Equals( TcpInfoRlt.RT_KEYDECODE_ER )
                   || sResult.Equals( TcpInfoRlt.RT_KEYENCODE_ER )
                   || sResult.Equals( TcpInfoRlt.RT_AUTHKEYNOEXIST )
                   || sResult.Equals( TcpInfoRlt.RT_SFILENAME_ER )
                   || sResult.Equals( TcpInfoRlt.RT_ETC_ERROR ) )
            {
                Program.Message.CM_Show( CM_DspMsgId.EMSG999 );
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// NLB URL 테이블 생성.
        /// </summary>
        /// <returns>웹 URL - 서버 호스트 테이블.</returns>
        private Dictionary<string, string> NT_SetNlbURL()
        {
            Dictionary<string, string> dicNlb = new Dictionary<string, string>();
            // Keys are matched exactly and case-sensitively, so each address with a path is listed
            // with and without its trailing slash.
            dicNlb.Add( "dxcare-beta.owl-developer.net/owl/", "cl.devhost.example" );
            dicNlb.Add( "dxcare-beta.owl-developer.net/owl", "cl.devhost.example" );
            dicNlb.Add( "192.168.21.191:8080/owl/", "192.168.21.191" );
            dicNlb.Add( "192.168.21.191:8080/owl", "192.168.21.191" );
            dicNlb.Add( "owlstart.owl-developer.net", "cl.devhost.example" );
            dicNlb.Add( "owl-checker.com", "cl.prodhost-a.example" );
            dicNlb.Add( "dalrinia.com", "cl.prodhost-b.example" );
            dicNlb.Add( "localhost", "localhost" );
            return dicNlb;
        }

        /// <summary>
        /// NLB URL 테이블 설정.
        /// </summary>
        public void NT_NlbURL()
        {
            // The table is static, so loading it through any instance makes it available to every
            // instance.
            inNlbUrlTbl = NT_SetNlbURL();
        }

        /// <summary>
        /// 웹 URL 에 대응하는 서버 호스트 조회.
        /// </summary>
        /// <param name="webUrl">웹 URL.</param>
        /// <returns>서버 호스트. 없으면 빈 스트링.</returns>
        private static string GetNlbURL( string webUrl )
        {
            if ( inNlbUrlTbl.ContainsKey( webUrl ) )
            {
                return inNlbUrlTbl[ webUrl ];
            }
            Program.Log.LG_Log( "GetNlbURL not exists" + webUrl );
            // A lookup miss shows an error message to the user as well as returning an empty
            // string.
            Program.Message.CM_Show( CM_DspMsgId.EMSG010 );
            return "";
        }
    }
}
