using System;
using System.Windows.Forms;
using LanteRex;
using System.ServiceModel;
using MIROVIA.Chat.Service.Contracts;
using System.Media;
using System.Runtime.CompilerServices;

internal class EntryPoint
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    [STAThread]
    private static void Main()
    {
        t3R0VhU5TW9Obq9YIr.vLsJ6tbQR5t68DrceJ.kLjw4iIsCLsZtxc4lksN0j();
        VE43O6JSqnJihyd9th.zJWe3ZlYV878AMIDnC.lLHifFIsCLsZtjvFfN0i();
        LanteRex.Program.Main();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static EntryPoint()
    {
        t3R0VhU5TW9Obq9YIr.vLsJ6tbQR5t68DrceJ.kLjw4iIsCLsZtxc4lksN0j();
        VE43O6JSqnJihyd9th.zJWe3ZlYV878AMIDnC.lLHifFIsCLsZtjvFfN0i();
    }
}
