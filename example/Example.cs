// Plays the Delphi host's part: Example.exe <host> <port> <user>
using KBePindeBD;
using System;

class Example
{
    static void Main(string[] args)
    {
        KBePinde kbe = new KBePinde();
        kbe.Set_Appserver(args[0], args[1]);
        object salida;
        string error;
        // The user code goes as the first element of the login array; BuscarFechaServidor and
        // ActualizarSalidas run only after a 0 result, since the server rejects calls from a
        // session that has not logged in.
        int ret = kbe.ProgramLogin(new object[] { args[2] }, out salida, out error);
        Console.WriteLine("ProgramLogin: " + ret + " " + error);
        if (ret == 0)
        {
            Console.WriteLine("BuscarFechaServidor: " + kbe.BuscarFechaServidor());
            kbe.ActualizarSalidas("Example");
        }
        kbe.Dispose();
    }
}
