public class StickData
{
    // **** Analog Min and Max
    public int wAnalog1 = 0x02;//P1.1
    public int wAnalog2 = 0x03;//P1.2
    public int wAnalog3 = 0x04;//P1.3
    public int wAnalog4 = 0x05;//P1.4
    public int wAnalog5 = 0x06;//P1.5
    public int wAnalog6 = 0x07;//P1.6
    public int wAnalog7 = 0x08;//P1.7
    public int wAnalog8 = 0x09;//opt4.
    public string identString = "DEFAULT_IDENT";//opt5.
    public int iNewPID = 0x0B70;
    public int usbMode = 0;
    public int c_raw = 0;
    public int c_scale = 0;
    public int c_channel = 1;
    public int c_get_channel = 1;
    public int c_minimum = 10; 
    public int c_dbLow = 200;
    public int c_dbHigh = 300; 
    public int c_maximum = 1020; 
    /// <summary>
    /// c_flags is tested by bit: in this form bit 1 ticks Raw and bit 8 ticks Reverse.
    /// </summary>
    public int c_flags = (0x02);//default, scaling in volts..
    public int FormsState;
    /// <summary>
    /// trigger, userState and done make up the request handshake: the form sets trigger and clears
    /// done, and done going nonzero means the reply fields are filled.
    /// </summary>
    public int trigger = 0;//input is triggered in main.
    public int userState = 0;
	public int done = 0;
	public int blightVal = 0;//backlight value
    public int firmwareVersion = 0;
    public int appFlags = 0;//this will enable local sensitivity.
    public int updateParams = 0;//update the parameters in fw upon button press.
	
    /// <summary>
    /// One shared instance for the whole process. Forms hold the reference that Get returned, so a
    /// later Set is not seen by a form already opened.
    /// </summary>
    public static StickData stikdata=new StickData();
    public static StickData Get()
    {
       return stikdata;
    }
    public void Set(StickData st)
    {
        stikdata = st;
    }

}
