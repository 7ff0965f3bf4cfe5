// Stand-in for the MasterAudio audio library: a plain stand-in that prints the sound's name.
using System;

namespace DarkTonic.MasterAudio;

public class MasterAudio
{
    public static void PlaySound(string sType)
    {
        Console.WriteLine("MasterAudio plays " + sType);
    }
}
