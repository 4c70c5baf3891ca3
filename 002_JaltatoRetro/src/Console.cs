/*
 * Drop-down developer console: a static, size-capped line buffer takes log calls from anywhere,
 * filtered by a shared level threshold, and Update redraws the label from it whenever the changed
 * flag is set. Typed commands are looked up by their first word in a static table of delegates
 * registered with help text. Submitted lines are kept in a newest-first history that the arrow
 * keys walk. Tab slides the panel in or out with an easing, and PageUp, PageDown, Home and End
 * move a scroll offset that Update clamps and turns into the label's y position. The GUI is only
 * built, and the console only opens, when showConsole is true at Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using ZallaDex;
using ZallaDex.InputManagemet;

public class Console : MonoBehaviour
{
    public int            windowId    = 999;
    public string         windowTitle = "JaltatoConsole";
    protected int         height;
    public int            heightScreenPercent = 90;
    private   int         textBoxH    = 32;
    private   int         labH;

    public bool showConsole = false;
    private EvilGuiLabel label;
    private EvilGuiPanel cns;
    private EvilGuiText  commandLine;
    private int          offsetY;


    /// <summary>
    /// Once the buffer holds more than this many lines, _log drops the oldest ones first.
    /// </summary>
    public static int                  bufferLines = 300;
    /// <summary>
    /// Static, so lines logged from any class, even before a Console wakes, land in this same
    /// buffer.
    /// </summary>
    protected static List<string>      lines       = new List<string>();
    /// <summary>
    /// Every buffer change sets this, and Update clears it after a redraw, so the label text is
    /// rebuilt at most once per frame.
    /// </summary>
    protected static bool              changed     = true;
    protected static bool              opened      = false;


    /// <summary>
    /// log(line, level) discards any message whose level is above this; plain log(line) ignores it.
    /// </summary>
    public static ConsoleLogLevel      messageThresold = ConsoleLogLevel.Info;
    /// <summary>
    /// Indexed by the numeric value of ConsoleLogLevel, and commandLogLevel casts an index back to
    /// the enum, so this order must match the enum's values.
    /// </summary>
    private        string[]            llstring;


    public  delegate     void                          commandDelegate(string command, string param);
    protected static     Dictionary<string, commandDelegate>       commands;
    /// <summary>
    /// The newest command is at index 0.
    /// </summary>
    protected static     List<string>                  commandBuffer;
    /// <summary>
    /// -1 means no history entry is selected, so the first up arrow moves to index 0, the newest
    /// entry.
    /// </summary>
    private               int                           bufferIndex = -1;
    protected static     Dictionary<string, string>      helps; 

    void Awake()
    {
        llstring = new string[] { "Error", "Warning", "Info", "DebugMessage" };

        heightScreenPercent = Mathf.Clamp(heightScreenPercent, 0, 100);

        // Example: a 720-pixel screen at 90 percent gives 648, and labH below becomes 648 - 24 -
        // 32 = 592.
        height     = Mathf.FloorToInt((float)Screen.height * (float)heightScreenPercent / 100f);

        // These static tables are created here, so registerCommand only works after some Console
        // has run Awake.
        commands = new Dictionary<string,commandDelegate>();
        helps    = new Dictionary<string, string>();

        labH = height - 24 - textBoxH;
        commandBuffer = new List<string>();
        if(showConsole)
        {
            // The panel starts at y = -height, fully above the screen; toggleConsole eases y to 0
            // to show it.
            cns  = EvilGuiPanel.create("Console.BGPanel", 0, -height, Screen.width, height, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
            cns.zorder = 1000;
            EvilGuiPanel cns2 = EvilGuiPanel.create("Console.BGPanel", 0, 0, Screen.width, labH+4, cns, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
            // Clips the scrolled label so that lines moved outside the visible area are hidden.
            cns2.setClipArea(8, 8, Screen.width - 16, labH-16);
            label= EvilGuiLabel.create("Console.Label", "Console", 12, 12, cns2);

            commandLine  = EvilGuiText.create("Console.CommandLine",     string.Empty, 8, 8, cns.w-16, textBoxH, cns, EvilGuiComponent.Align.Bottom, EvilGuiComponent.Align.Left);
            commandLine.registerDelegate("onPressEnter",   onCommand);
            commandLine.registerDelegate("onUpArrow",      onUpArrow);
            commandLine.registerDelegate("onDownArrow",    onDownArrow);


            cns.setSkin ("Evil-Console");
            cns2.setSkin ("Evil-Console");
            label.setSkin("Evil-Console");

            commandLine.setSkin("Evil-Console-Textbox");
          
        }

        registerCommand("help",        new commandDelegate(commandHelp),        "Shows all available commands");
        registerCommand("loglevel",    new commandDelegate(commandLogLevel  ),  "Shows and sets actual loglevel." +
                                                                                 "\n     loglevel <Error,Warning,Info,DebugMessage>: sets log level" +
                                                                                 "\n     loglevel: shows current loglevel");
        registerCommand("sysinfo",     new commandDelegate(commandSysInfo  ),   "Show system infos");
        registerCommand("clear",       new commandDelegate(commandClear),       "Clears the console");
        registerCommand("history",     new commandDelegate(commandHistory),     "Shows command history");
        registerCommand("consoletest", new commandDelegate(commandTest),        "A console loglevel test");
    }

    void Update()
    {
        if(InputDirector.getKeyDown("All", KeyCode.Tab))
        {
            toggleConsole();
        }

        // label, cns and commandLine are only touched while opened is true. opened only becomes
        // true through toggleConsole, which returns at once unless showConsole is set, so the GUI
        // objects exist by this point.
        if(opened)
        {
            if(InputDirector.getKeyDown("All", KeyCode.PageUp))
                upOnePage();
            if(InputDirector.getKeyDown("All", KeyCode.PageDown))
                downOnePage();
            if(InputDirector.getKeyDown("All", KeyCode.Home))
                firstPage();
            if(InputDirector.getKeyDown("All", KeyCode.End))
                lastPage();

            if(changed)
            {
               if(showConsole)
                    drawConsole();
                changed = false;
            }

            // SCROLLING STUFF
            if(label.h > labH)
            {
                // offsetY counts pixels scrolled back from the bottom. Example: label.h 1000 and
                // labH 400 give a range of 0 to 600; offsetY 0 puts label.y at -600 so the last
                // lines show, and 600 puts it at 0, the top of the text.
                offsetY = Mathf.Clamp(offsetY, 0, label.h - labH);
                label.y = - (label.h - labH) + offsetY;
            }
            else
            {
                offsetY = 0;
                label.y = 12;
            }
        }
    }
    public void firstPage()
    {
        // Jumps to the top of the text. If the text is shorter than the view, the result is
        // negative, but Update's else branch resets it to 0.
        offsetY = label.h - labH;
    }
    public void lastPage()
    {
        offsetY = 0;
    }
    public void upOnePage()
    {
        // Moves one visible height back toward older lines; Update clamps any overshoot.
        offsetY += labH;
    }
    public void downOnePage()
    {
        offsetY -= labH;
    }
    public void toggleConsole()
    {
        if(!showConsole) return;

        if(opened)
        {
            // Only y is eased. opened and focus change at once, so key handling switches before
            // the slide finishes.
            Easing.easeFloat(cns.y, -height, 0.5f, EasingType.InOutCubic).setOnEasingProgressFloat((Easing es, float val) => {
                cns.y = Mathf.RoundToInt(val);
            });
            opened = false;
            commandLine.unfocus(commandLine);
        }
        else
        {
            Easing.easeFloat(cns.y,0f, 0.5f, EasingType.InOutCubic).setOnEasingProgressFloat((Easing es, float val) => {
                cns.y = Mathf.RoundToInt(val);
            });
            opened = true;
            commandLine.focus(commandLine);
        }
    }

    public static void setLogLevel(ConsoleLogLevel level)
    {
        messageThresold = level;
    }
    protected static void _log(string line)
    {
        // Appends first and then removes one oldest entry, so the count stays at bufferLines once
        // it is reached.
        lines.Add(line);
        changed = true;
        if(lines.Count > bufferLines)
        {
            lines.RemoveAt(0);
        }
    }
    public static void log(string line)
    {
        _log(line);
    }
    public static void log(string line, ConsoleLogLevel level)
    {
       // A message passes when its level is at or below the threshold. commandTest expects Error
       // to pass at every threshold and DebugMessage only at the DebugMessage threshold.
       if(level <= messageThresold)  _log(line);
    }

    public static void info(string line)
    {
        log("[INFO] " + line, ConsoleLogLevel.Info);
    }

    public static void warning(string line)
    {
        log("[WARNING] " + line, ConsoleLogLevel.Warning);
    }

    public static void debug(string line)
    {
        log("[DEBUG] " + line, ConsoleLogLevel.DebugMessage);
    }

    public static void error(string line)
    {
        log("[ERROR] " + line, ConsoleLogLevel.Error);
    }


    public static void title(string title)
    {
        // The leading newline puts a blank row above the heading, inside the same buffer entry.
        log("\n*** " + title + " ***");
    }

    public static void systemInfo()
    {
        title("System Info");
        log("OS: "   + SystemInfo.operatingSystem);
        log("CPU: "  + SystemInfo.processorCount + " core, " + SystemInfo.processorType);
        log("Mem: "  + SystemInfo.systemMemorySize + "Mb");
        log("Gfx: "  + SystemInfo.graphicsDeviceVendor + " " + SystemInfo.graphicsDeviceVersion + " " + SystemInfo.graphicsMemorySize + "Mb");
        log("Res: "  + Screen.width + "x" + Screen.height);
    }


    /// <summary>
    /// Called by the command line on Enter; it clears the history selection and scrolls back to the
    /// newest output.
    /// </summary>
    public void onCommand(Vector3 _coords, EvilGuiComponent _component)
    {
        string command = commandLine.getText();
        bufferIndex = -1;
        offsetY = 0;

        // Reversing around Add inserts the command at the front. A command equal to the most
        // recent one is not stored again, but older duplicates remain.
        if(commandBuffer.Count == 0 || commandBuffer[0] != command)
        {
            commandBuffer.Reverse();
            commandBuffer.Add(command);
            commandBuffer.Reverse();
        }
        commandLine.setText(string.Empty);

        // Splits at the first space only. Example: "loglevel  Info" gives "loglevel" and " Info",
        // and the handler trims the parameter itself.
        string[] pars  = command.Trim(new char[] { ' ', '\n', '\t'}).Split(new char[] { ' ' }, 2);
        string   _cmd  = string.Empty;
        string   _help = string.Empty;

        if(pars.Length > 0) _cmd  = pars[0];
        if(pars.Length > 1) _help = pars[1];

        // The lookup is case-sensitive. The handler receives the command word and the rest of the
        // line, which is empty when no parameters were given.
        if(commands.ContainsKey( _cmd ))
        {
            commands[_cmd ](_cmd, _help);
        }
        else
        {
            log("ERROR: Command <" + pars[0] + "> not found");
        }
        commandLine.focus(commandLine);
    }

    public static void registerCommand(string command, commandDelegate cmd, string help)
    {
        // The first registration wins; a duplicate name is logged, and neither its delegate nor
        // its help text is replaced.
        if(commands.ContainsKey(command))
        {
            log("ERROR: Command <" + command + "> already exists");
            return;
        }
            commands[command] = cmd;
            helps   [command] = help;
    }
    private void drawConsole()
    {
        // Each redraw rebuilds the whole text from every buffered line.
        string text = string.Empty;

        foreach(string l in lines)
        {
            text += l + "\n";
        }

        label.setText(text);
    }

    public void commandHelp(string command, string param)
    {
        title("Available commands");
        foreach(KeyValuePair<string, string> pair in helps)
        {
            // Commands registered with blank help text are left out of the listing.
            if(pair.Value.Trim(new char[] {' ', '\t'}) != string.Empty)
                log(pair.Key + ":  " + pair.Value );
        }
    }

    public void commandHistory(string command, string param)
    {
        title("History");
        // The list is reversed so history prints oldest first, then restored so that index 0 stays
        // the newest.
        commandBuffer.Reverse();
        foreach(string c in commandBuffer)
        {
            log(c);
        }
        commandBuffer.Reverse();

    }

    public void commandSysInfo(string command, string param)
    {
        systemInfo();
    }

    public void commandClear(string command, string param)
    {
        // Resetting offsetY and setting changed make the next Update redraw an empty label at the
        // bottom.
        lines.Clear();
        offsetY = 0;
        changed = true;
    }

    public void commandTest( string command, string param)
    {
        title("CONSOLE LOGLEVEL TEST");

        // The test leaves the threshold at DebugMessage when it finishes.
        setLogLevel( ConsoleLogLevel.Error    );
        error(       "ERROR CONSOLE LINE"     );
        warning(     "WARNING CONSOLE LINE"   );
        info(        "INFO CONSOLE LINE"      );
        debug(       "DEBUG CONSOLE LINE"     );
        log(         "You should see only ERROR line\n\n");

        setLogLevel( ConsoleLogLevel.Warning  );
        error(       "ERROR CONSOLE LINE"     );
        warning(     "WARNING CONSOLE LINE"   );
        info(        "INFO CONSOLE LINE"      );
        debug(       "DEBUG CONSOLE LINE"     );
        log(         "You should see only ERROR, WARNING line\n\n");

        setLogLevel( ConsoleLogLevel.Info     );
        error(       "ERROR CONSOLE LINE"     );
        warning(     "WARNING CONSOLE LINE"   );
        info(        "INFO CONSOLE LINE"      );
        debug(       "DEBUG CONSOLE LINE"     );
        log(         "You should see only ERROR, WARNING, INFO line\n\n");

        setLogLevel( ConsoleLogLevel.DebugMessage );
        error(       "ERROR CONSOLE LINE"     );
        warning(     "WARNING CONSOLE LINE"   );
        info(        "INFO CONSOLE LINE"      );
        debug(       "DEBUG CONSOLE LINE"     );
        log(         "You should see ERROR, WARNING, INFO, DEBUG line\n\n");

        log(         "\nEND OF TEST\n");
    }
    public void commandLogLevel(string command, string param)
    {
        // With no parameter, this reports the current threshold by its name.
        if(param.Trim(new char[] { ' ', '\t'}) == string.Empty)
        {
            log("Actual log level: " + llstring[(int)messageThresold]);
            return;
        }

        bool found = false;
        for(int i = 0; i < llstring.Length; i++)
        {
            // The match ignores case and surrounding spaces or tabs, so "loglevel warning" sets
            // the threshold to the enum value at index 1.
            if(llstring[i].ToLower() == param.Trim(new char[] { ' ', '\t'}).ToLower())
            {
                found = true;
                messageThresold = (ConsoleLogLevel)i;
                log("Log level set to: " + llstring[i]);
            }
        }
        if(!found)
        {
            error("Loglevel not found");
        }
    }

    public void onUpArrow(Vector3 _coords, EvilGuiComponent _component)
    {
        // Moves toward older entries and stops at the last one; the Count check skips an empty
        // history.
        bufferIndex = Mathf.Clamp(bufferIndex += 1, 0, commandBuffer.Count-1);
        if(commandBuffer.Count > 0)
            commandLine.setText(commandBuffer[bufferIndex]);
    }

    public void onDownArrow(Vector3 _coords, EvilGuiComponent _component)
    {
        // Moves toward newer entries and stops at index 0, the newest; it never goes back to a
        // blank line.
        bufferIndex = Mathf.Clamp(bufferIndex -= 1, 0, commandBuffer.Count-1);
        if(commandBuffer.Count > 0)
            commandLine.setText(commandBuffer[bufferIndex]);
    }
}
