/*
 * GenericLogger that writes coloured lines to a TCP server at ipAddress and port. Start builds
 * ANSI colour prefixes and connects, sending a four-line banner; each message gets a level colour
 * in front and, after it, a reset to normal white plus the EOL marker. Connection and write
 * failures are reported through Debug.Log instead of being thrown.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System;

public class SocketLogger : GenericLogger
{
    
	
	public string ipAddress;
	public int port;
	
	bool initialized;
	TcpClient myClient;
	Stream st;
	StreamWriter sw;
	
	string esc = "\x1B[";
	string bri = "1";
	string nor = "0";
    string fgColor = "31";
    string bgColor = "40";
	string end = "m";
	string EOL = "|!&";
	
	string myRed;
	string myYellow;
	string myCyan;
	string myWhiteB;
	string myWhiteN;
	

		
	void Start(){
		
		// ANSI sequences for bright red, yellow, cyan and white on black; myWhiteN is normal white
		// and resets the colour after each message.
		myRed = esc+bri+";31;"+bgColor+end;
		myYellow = esc+bri+";33;"+bgColor+end;
		myCyan = esc+bri+";36;"+bgColor+end;
		myWhiteB = esc+bri+";37;"+bgColor+end;
		myWhiteN = esc+nor+";37;"+bgColor+end;
		
		bool isConnected = false;
		
		try{
            myClient = new TcpClient(ipAddress, port);
            st = myClient.GetStream();
            sw = new StreamWriter(st);
            // AutoFlush sends each message as soon as it is written.
            sw.AutoFlush = true;
			
			log("Evil", LogMode.error);
			log("Socket", LogMode.warning);
			log("Logger", LogMode.info);
			log("-START-", LogMode.debug);
			
            
		}catch(Exception e){
			Debug.Log("Socket Logger: can't connect to " + ipAddress +":" + port);
		}
	}
	
	void mySend(string _str){
       
		try{
            sw.Write(_str+myWhiteN+EOL);

        } catch (Exception e) {
			Debug.Log("Socket Logger: send error");
		}	
	}

    public override void log(object _toLog, LogMode _mode){
			switch(_mode){
				case LogMode.info:
					mySend(myWhiteB+_toLog.ToString());
					break;
				case LogMode.debug:
					mySend(myCyan+_toLog.ToString());
					break;
				case LogMode.warning:
					mySend(myYellow+_toLog.ToString());
					break;
				case LogMode.error:
					mySend(myRed+_toLog.ToString());
					break;
			}
	}
	
	public void OnDestroy(){
		mySend("EvilSocketLogger -STOP-");
		if(st != null){
        	st.Close();
        	myClient.Close();
		}
	}
}
