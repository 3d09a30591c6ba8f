namespace Rc_lsCL.Network
{
	public class TcpRelease
	{

		/// <summary>
		/// Read once from settings when the class is first used; later changes to the settings are
		/// not seen.
		/// </summary>
		public static readonly string DOWN_FILE = Rc_lsCL.Properties.Settings.Default.DownFile;

        /// <summary>
        /// Read once from settings, like DOWN_FILE; MakeTcpPacket reads DownCode directly from the
        /// settings instead.
        /// </summary>
        public static readonly string DOWN_CODE = Rc_lsCL.Properties.Settings.Default.DownCode;
        
    }

	public class TcpDirectory
	{

		public static readonly string DATA   = "DATA";

		/// <summary>
		/// A path on the server side, used as given rather than combined with a local folder.
		/// </summary>
		public static readonly string IF_IN  = "/home/appuser/dat/IF_IN";
	}

    /// <summary>
    /// TCP Data List
    /// </summary>
	public class TcpDataList
	{

        /// <summary>
        /// The list is replaced, not copied, when Datas is set, so the caller's list and this
        /// object share the same items.
        /// </summary>
        private System.Collections.Generic.List<TcpData> inListTcpData = new System.Collections.Generic.List<TcpData>();

		public System.Collections.Generic.List<TcpData> Datas
		{
			get
			{
				return inListTcpData;
			}
			set
			{
                inListTcpData = value;
			}
		}

		public void AddTcpData(TcpData data)
		{
			inListTcpData.Add(data);
		}

		public void AddTcpData( TcpDataList list)
		{
            // Items are appended by reference; passing this object to itself would add its own
            // items, throwing because the list changes while being read.
            inListTcpData.AddRange( list.Datas );
		}

    }

	public class TcpData
	{

		private string inUri = "";

		private string inFilePath = "";

		public string Uri
		{
			get
			{
				return inUri;
			}
			set
			{
                inUri = value;
			}
		}

        public string FilePath
		{
			get
			{
				return inFilePath;
			}
			set
			{
                inFilePath = value;
			}
		}
    }

	/// <summary>
	/// Codes are two-character strings placed straight into the fixed-width header, so a new code
	/// must be exactly two characters. Some values are shared: "01" serves both OC_AUTHCREATE and
	/// OC_LOGIN, and "02" serves both OC_REAUTHCREATE and OC_CHKAUTHKEY.
	/// </summary>
	public class TcpInfo
	{
        /// <summary>
        /// 보안 OP CODE.
        /// </summary>
		public static readonly string OC_SECURITY       = "00"; //보안

        /// <summary>
        /// 인증 생성 OP CODE.
        /// </summary>
		public static readonly string OC_AUTHCREATE     = "01"; //인증생성

        /// <summary>
        /// 인증 재생성 OP CODE.
        /// </summary>
		public static readonly string OC_REAUTHCREATE   = "02"; //인증재생성

        /// <summary>
        /// 버전 확인 OP CODE.
        /// </summary>
		public static readonly string OC_VERSIONCHECK   = "03"; //버젼확인

        /// <summary>
        /// 제적(성적입력) 송신 OP CODE.
        /// </summary>
		public static readonly string OC_SUBMIT         = "04"; //제적(성적입력) 송신

        /// <summary>
        /// 트레이스 로그 송신 OP CODE.
        /// </summary>
		public static readonly string OC_SENDTRACE      = "05"; //트레이스 로그 송신

        /// <summary>
        /// 이력 로그 송신 OP CODE.
        /// </summary>
		public static readonly string OC_SENDHISTORY    = "06"; //이력 로그 송신

        /// <summary>
        /// 메시지 내용 목록조회 OP CODE.
        /// </summary>
		public static readonly string OC_MSGLIST        = "07"; //메시지 내용 목록조회

        /// <summary>
        /// 메시지 내용 다운로드 OP CODE.
        /// </summary>
		public static readonly string OC_MSGFETCH       = "08"; //메시지 내용 다운로드

        /// <summary>
        /// 패스워드 변경 OP CODE.
        /// </summary>
		public static readonly string OC_CHANGEPASSWORD = "09"; //패스워드 변경

        /// <summary>
        /// 디렉토리 조회 OP CODE.
        /// </summary>
		public static readonly string OC_AUTOLISTCNT    = "10"; //디렉토리 조회

        /// <summary>
        /// 인증생성(로그인) OP CODE.
        /// </summary>
		public static readonly string OC_LOGIN          = "01"; //인증생성(로그인)

        /// <summary>
        /// ??? OP CODE.
        /// </summary>
		public static readonly string OC_CHKAUTHKEY     = "02";

        /// <summary>
        /// 디렉토리 생성 OP CODE.
        /// </summary>
		public static readonly string OC_MAKEDIR        = "11"; //디렉토리 생성

        /// <summary>
        /// 파일 전송 OP CODE.
        /// </summary>
		public static readonly string OC_SENDFNAME      = "12"; //파일 전송

        /// <summary>
        /// (???) OP CODE.
        /// </summary>
		public static readonly string OC_SENDFILE       = "13";

        /// <summary>
        /// 불러오기 OP CODE.
        /// </summary>
		public static readonly string OC_IMPORT         = "14"; //불러오기

        /// <summary>
        /// 불러오기 및 확인 OP CODE.
        /// </summary>
		public static readonly string OC_IMPANDCHK      = "15"; //불러오기 및 확인

        /// <summary>
        /// 디렉토리 삭제 OP CODE.
        /// </summary>
		public static readonly string OC_DELETEDIR      = "19"; //디렉토리 삭제

        /// <summary>
        /// 접수파일 파일명 수신 OP CODE.
        /// </summary>
		public static readonly string OC_RECVFNAME      = "22"; //접수파일 파일명 수신

        /// <summary>
        /// 접수파일 파일 수신 OP CODE.
        /// </summary>
		public static readonly string OC_RECVFILE       = "23"; //접수파일 파일 수신

        /// <summary>
        /// 접수파일 파일 수신 OP CODE.
        /// </summary>
		public static readonly string OC_RECVNAPUM      = "24"; //접수파일 파일 수신

        /// <summary>
        /// 서버 종료 OP CODE.
        /// </summary>
		public static readonly string OC_CLOSE          = "99"; //서버 종료

        /// <summary>
        /// 요청 SubCode.
        /// </summary>
		public static readonly string SC_REQUEST        = "01"; //요청

        /// <summary>
        /// 결과 SubCode.
        /// </summary>
		public static readonly string SC_RESULT         = "02"; //결과

        /// <summary>
        /// 응답 Flag - 있음.
        /// </summary>
		public static readonly string RF_RESPYES        = "01"; //응답여부(있음)

        /// <summary>
        /// 응답 Flag - 없음.
        /// </summary>
		public static readonly string RF_RESPNO         = "02"; //응답여부(없음)

        /// <summary>
        /// 타임아웃.
        /// </summary>
		public static readonly string TIME_OUT          = "5000"; //타임아웃

        /// <summary>
        /// NULL.
        /// </summary>
		public static readonly string RV_NULL           = "    "; //NULL

        /// <summary>
        /// OK.
        /// </summary>
		public static readonly string RV_OK             = "    "; //OK

        /// <summary>
        /// NOT OK.
        /// </summary>
		public static readonly string RV_NOTOK          = "    "; //NOT OK
        
        /// <summary>
        /// 바디 패킷 - 일반.
        /// </summary>
		public static readonly string BT_PACKET         = "1"; //Body - Packet

        /// <summary>
        /// 바디 패킷 - 파일.
        /// </summary>
		public static readonly string BT_FILE           = "2"; //Body - File
	}

    /// <summary>
    /// 리턴 상태 코드.
    /// </summary>
	public class TcpInfoRlt
	{
        /// <summary>
        /// OK.
        /// </summary>
		public static readonly string RT_OK             = "1000"; //OK

        /// <summary>
        /// Router 에러.
        /// </summary>
		public static readonly string RT_ROUTER_ERROR   = "1001"; //Router Error

        /// <summary>
        /// 내부 에러.
        /// </summary>
		public static readonly string RT_SYSTEM_ERROR   = "1002"; //System Error

        /// <summary>
        /// 메시지 키 에러.
        /// </summary>
		public static readonly string RT_MSGKEY_ERROR   = "1003"; //메시지 키 Error

		/// <summary>
		/// Not in the DispayTcpResult error list, so a timeout reply is treated as success there.
		/// </summary>
		public static readonly string RT_TIMEOUT        = "1004"; //응답 대기 Timeout

        /// <summary>
        /// PACKET 에러.
        /// </summary>
		public static readonly string RT_PACKET_ERROR   = "1005"; //프로토콜에러

        /// <summary>
        /// TCP 송신 에러.
        /// </summary>
		public static readonly string RT_TCPSENDERROR   = "1006"; //Tcp Send Error

        /// <summary>
        /// TCP 수신 에러.
        /// </summary>
		public static readonly string RT_TCPREADERROR   = "1007"; //Tcp Read Error

        /// <summary>
        /// 바디 길이 에러.
        /// </summary>
		public static readonly string RT_BODYLENERROR   = "1008"; //Body 길이 Error

        /// <summary>
        /// 결과 패킷 에러.
        /// </summary>
		public static readonly string RT_RLTPACKET_ER   = "1009"; //결과 Packet Error

        /// <summary>
        /// 정보 데이터 에러.
        /// </summary>
		public static readonly string RT_INFODATA_ERR   = "1010"; //정보데이터 Error

        /// <summary>
        /// 유저 없음.
        /// </summary>
		public static readonly string RT_NOTUSER        = "1011"; //유저정보 없음

        /// <summary>
        /// 패스워드 에러.
        /// </summary>
		public static readonly string RT_PASSWORD_ERR   = "1012"; //Password Error

        /// <summary>
        /// 인증키 에러.
        /// </summary>
		public static readonly string RT_AUTHKEYERROR   = "1013"; //인증키 Error

        /// <summary>
        /// 만료일자 에러.
        /// </summary>
		public static readonly string RT_VALIDTIME_ER   = "1014"; //만료일자 Error

        /// <summary>
        /// 인증키 없음.
        /// </summary>
		public static readonly string RT_AUTHKEYNOEXIST = "1015"; //인증키 없음

        /// <summary>
        /// 파일명 에러.
        /// </summary>
		public static readonly string RT_SFILENAME_ER   = "1016"; //파일형식 Error

        /// <summary>
        /// 중복 메시지 에러.
        /// </summary>
		public static readonly string RT_DUPMSG_ERROR   = "1017"; //중복메시지 Error

        /// <summary>
        /// 인증키 존재.
        /// </summary>
		public static readonly string RT_AUTHKEYEXIST   = "1018"; //인증키 존재

        /// <summary>
        /// 데이터 없음.
        /// </summary>
		public static readonly string RT_DATANOTFOUND   = "1019"; //데이터 Not found

        /// <summary>
        /// OP CODE 에러.
        /// </summary>
		public static readonly string RT_OPCODE_ERROR   = "1020"; //Op Code Error

        /// <summary>
        /// 체크 일자 에러.
        /// </summary>
		public static readonly string RT_CHECKDATE_ER   = "1021"; //체크일자 Error

        /// <summary>
        /// ??? - Same Version?
        /// </summary>
		public static readonly string RT_SAME_VERSION   = "1022";

        /// <summary>
        /// 파트너 아님.
        /// </summary>
		public static readonly string RT_NOTPARTNER     = "1023"; //파트너 아님

        /// <summary>
        /// 준비 완료.
        /// </summary>
		public static readonly string RT_READY          = "2000"; //준비완료

        /// <summary>
        /// NAPUM 에러.
        /// </summary>
		public static readonly string RT_NAPUM_ER       = "2009"; //NAPUM Error

        /// <summary>
        /// 인증키 DECODE 에러.
        /// </summary>
		public static readonly string RT_KEYDECODE_ER   = "3001"; //인증키 Decode Error

        /// <summary>
        /// 인증키 ENCODE 에러.
        /// </summary>
		public static readonly string RT_KEYENCODE_ER   = "3002"; //인증키 Encode Error

        /// <summary>
        /// 기타 에러.
        /// </summary>
		public static readonly string RT_ETC_ERROR      = "9999"; //기타 Error
	}

    /// <summary>
    /// 패킷 구조체.
    /// </summary>
	public class PacketStruct
	{
        /// <summary>
        /// 패킷 길이.
        /// </summary>
		private string inPacketlen  = "";

        /// <summary>
        /// 클라이언트 버젼.
        /// </summary>
		private string inCVersion   = "";

        /// <summary>
        /// 클라이언트 준비.
        /// </summary>
		private string inCPrepare   = "";

        /// <summary>
        /// 서버 버전.
        /// </summary>
		private string inSVersion   = "";

        /// <summary>
        /// 서버 준비.
        /// </summary>
		private string inSPrepare   = "";

        /// <summary>
        /// Opcode.
        /// </summary>
		private string inOpcode     = "";

        /// <summary>
        /// 서브 코드.
        /// </summary>
		private string inSubcode    = "";

        /// <summary>
        /// 응답 플래그.
        /// </summary>
		private string inRespFlag   = "";

        /// <summary>
        /// 타임아웃.
        /// </summary>
		private string inTimeout    = "";

        /// <summary>
        /// 결과.
        /// </summary>
		private string inResult     = "";

        /// <summary>
        /// 바디 타입.
        /// </summary>
		private string inBodytype   = "";

        /// <summary>
        /// 바디 길이.
        /// </summary>
		private string inBodylen    = "";

        /// <summary>
        /// 바디 데이터.
        /// </summary>
		private string inBodydata   = "";

        /// <summary>
        /// 패킷 길이.
        /// </summary>
		public string Packetlen
		{
			// Every field is held as text exactly as cut from the packet, padding included; trim
			// before comparing version fields.
			get
			{
				return inPacketlen;
			}
			set
			{
                inPacketlen = value;
			}
		}

        /// <summary>
        /// 클라이언트 버젼.
        /// </summary>
        public string CVersion
		{
			get
			{
				return inCVersion;
			}
			set
			{
                inCVersion = value;
			}
		}

        /// <summary>
        /// 클라이언트 준비.
        /// </summary>
        public string CPrepare
		{
			get
			{
				return inCPrepare;
			}
			set
			{
                inCPrepare = value;
			}
		}

        /// <summary>
        /// 서버 버전.
        /// </summary>
        public string SVersion
		{
			get
			{
				return inSVersion;
			}
			set
			{
                inSVersion = value;
			}
		}

        /// <summary>
        /// 서버 준비.
        /// </summary>
        public string SPrepare
		{
			get
			{
				return inSPrepare;
			}
			set
			{
                inSPrepare = value;
			}
		}

        /// <summary>
        /// Opcode.
        /// </summary>
        public string Opcode
		{
			get
			{
				return inOpcode;
			}
			set
			{
                inOpcode = value;
			}
		}

        /// <summary>
        /// 서브 코드.
        /// </summary>
        public string Subcode
		{
			get
			{
				return inSubcode;
			}
			set
			{
                inSubcode = value;
			}
		}

        /// <summary>
        /// 응답 플래그.
        /// </summary>
        public string RespFlag
		{
			get
			{
				return inRespFlag;
			}
			set
			{
                inRespFlag = value;
			}
		}

        /// <summary>
        /// 타임아웃.
        /// </summary>
        public string Timeout
		{
			get
			{
				return inTimeout;
			}
			set
			{
                inTimeout = value;
			}
		}

        /// <summary>
        /// 결과.
        /// </summary>
        public string sResult
		{
			get
			{
				return inResult;
			}
			set
			{
                inResult = value;
			}
		}

        /// <summary>
        /// 바디 타입.
        /// </summary>
        public string sBodytype
		{
			get
			{
				return inBodytype;
			}
			set
			{
                inBodytype = value;
			}
		}

        /// <summary>
        /// 바디 길이.
        /// </summary>
        public string sBodylen
		{
			get
			{
				return inBodylen;
			}
			set
			{
                inBodylen = value;
			}
		}

        /// <summary>
        /// 바디 데이터.
        /// </summary>
        public string sBodydata
		{
			get
			{
				return inBodydata;
			}
			set
			{
                inBodydata = value;
			}
		}
    }

    /// <summary>
    /// 수신 정보.
    /// </summary>
	public class RecvInfo
    {
        /// <summary>
        /// 보험 번호.
        /// </summary>
        private string inInsurNo  = "";

        /// <summary>
        /// 파일 이름.
        /// </summary>
		private string inFilename = "";

        /// <summary>
        /// 보험 번호.
        /// </summary>
       public string sInsurNo
        {
            // Filled by SetRecvInfo with the first 8 characters of the body, which must be at
            // least 8 long.
            get
            {
                return inInsurNo;
            }
            set
            {
                inInsurNo = value;
            }
        }

        /// <summary>
        /// 파일 이름.
        /// </summary>
		public string sFilename
		{
			get
			{
				return inFilename;
			}
			set
			{
                inFilename = value;
			}
		}
	}
}
