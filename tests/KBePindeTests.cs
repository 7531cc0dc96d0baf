/*
 * Drives KBePinde over net.tcp against a Servicio host opened in this process, the way the Delphi
 * program calls it. xUnit builds a new instance per test, so each test gets its own free loopback
 * port, host and KBePinde, and Dispose aborts that host. Most tests call Login first, because
 * every Servicio operation except ProgramLogin faults for a session that has not logged in.
 * Reiniciar drops the server session on the same port, which shows which KBePinde calls reconnect
 * and log in again. Expected values follow from Servicio echoing its input, such as Generic
 * returning the array and its length.
 */
using KBePindeBD;
using KBePindeWCF;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Xunit;

// Cada prueba llama a KBePinde como lo hace el programa Delphi, contra el servidor sustituto
// alojado en este proceso en un puerto libre de loopback.
public class KBePindeTests : IDisposable
{
    /// <summary>
    /// The port is kept so that Reiniciar reopens the host where kbe still points.
    /// </summary>
    int puerto;
    ServiceHost host;
    KBePinde kbe = new KBePinde();

    public KBePindeTests()
    {
        // Port 0 makes the system pick a free port, and the listener is stopped so that Servicio
        // can bind it.
        TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
        libre.Start();
        puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
        libre.Stop();
        host = Servicio.Abrir(puerto);
        kbe.Set_Appserver("localhost", puerto.ToString());
    }

    public void Dispose()
    {
        // Abort drops the host at once instead of waiting for the session kbe keeps open.
        host.Abort();
    }

    void Login()
    {
        object salida;
        string error;
        // Any non-empty first element gives 0 and marks this server session as logged in.
        Assert.Equal(0, kbe.ProgramLogin(new object[] { "ADMIN" }, out salida, out error));
    }

    // Detiene el servidor y lo abre de nuevo: el canal de KBePinde queda sin servidor y sin sesion.
    void Reiniciar()
    {
        // The reopened host starts new sessions that are not logged in, so the next call from kbe
        // finds neither its old connection nor its login.
        host.Abort();
        host = Servicio.Abrir(puerto);
    }

    [Fact]
    public void ProgramLogin_UsuarioVacioDa1ConElErrorYUsuarioDa0()
    {
        object salida;
        string error;
        // An empty user code gives 1 with the error text; extra elements after a valid code are
        // accepted and come back unchanged in salida.
        Assert.Equal(1, kbe.ProgramLogin(new object[] { "" }, out salida, out error));
        Assert.Equal("Falta el codigo de usuario", error);
        Assert.Equal(0, kbe.ProgramLogin(new object[] { "ADMIN", 7 }, out salida, out error));
        Assert.Equal(new object[] { "ADMIN", 7 }, (object[])salida);
    }

    [Fact]
    public void LlamadaSinLogin_DaCOMExceptionConElTextoDelServidor()
    {
        // The server's FaultException text is expected to arrive unchanged as the COMException
        // message.
        COMException ex = Assert.Throws<COMException>(() => kbe.BuscarFechaServidor());
        Assert.Equal("La sesion no ha realizado ProgramLogin", ex.Message);
    }

    [Fact]
    public void Generic_DevuelveElArregloYDBNullSeEnviaComoVacio()
    {
        Login();
        object salida;
        // Generic returns the array length, here 2.
        Assert.Equal(2, kbe.Generic(new object[] { "a", 1 }, out salida));
        Assert.Equal(new object[] { "a", 1 }, (object[])salida);
        // DBNull where an array is expected reaches the server as a one-element array holding "",
        // so the length is 1.
        Assert.Equal(1, kbe.Generic(DBNull.Value, out salida));
        Assert.Equal(new object[] { "" }, (object[])salida);
    }

    [Fact]
    public void BuscarFechaServidor_DaElRelojDelServidor()
    {
        Login();
        // Client and server share this machine's clock, so one minute either way is enough.
        Assert.InRange(kbe.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void BuscarPathProgramaArreglo_UnPathPorPrograma()
    {
        Login();
        object salida;
        // Each name becomes name + ".exe " + params + " " + type + " " + user, so "Nomina" gives
        // "Nomina.exe /p A ADMIN".
        kbe.BuscarPathProgramaArreglo(new object[] { "Nomina", "Costos" }, "/p", "A", "ADMIN", out salida);
        Assert.Equal(new object[] { "Nomina.exe /p A ADMIN", "Costos.exe /p A ADMIN" }, (object[])salida);
    }

    [Fact]
    public void GenerarRMTAsignaEmpresaActualizarSalidas_LleganAlServidor()
    {
        Login();
        // Servicio writes these calls to Console, and the host shares this process, so redirecting
        // Console.Out captures them; finally restores it even when an assertion fails.
        StringWriter consola = new StringWriter();
        TextWriter anterior = Console.Out;
        Console.SetOut(consola);
        try
        {
            Assert.Equal(3, kbe.GenerarRMT(new object[] { "a", "b", "c" }));
            kbe.AsignaEmpresa(new object[] { "EMP01" });
            kbe.ActualizarSalidas("NOMINA");
        }
        finally
        {
            Console.SetOut(anterior);
        }
        Assert.Contains("AsignaEmpresa: EMP01", consola.ToString());
        Assert.Contains("ActualizarSalidas: NOMINA", consola.ToString());
    }

    [Fact]
    public void EjecutarSQL_ReconectaYRepiteElLoginTrasReiniciarElServidor()
    {
        Login();
        object salida;
        string error;
        Assert.Equal(1, kbe.EjecutarSQL(new object[] { "SELECT 1" }, out salida, out error));
        // The server now has a session with no login, so getting 2 shows that EjecutarSQL
        // reconnected and repeated ProgramLogin before retrying.
        Reiniciar();
        Assert.Equal(2, kbe.EjecutarSQL(new object[] { "EspNomi", 5 }, out salida, out error));
        Assert.Equal(new object[] { "EspNomi", 5 }, (object[])salida);
        Assert.Equal("", error);
    }

    [Fact]
    public void ProcesarNoReconectaYProgresoSi()
    {
        Login();
        object salida;
        string error;
        Reiniciar();
        // Procesar is expected to report the broken connection as 0, with salida set to 0 and an
        // error text, instead of retrying or throwing.
        Assert.Equal(0, kbe.Procesar(new object[] { "p" }, out salida, out error));
        Assert.Equal(0, salida);
        Assert.NotEmpty(error);
        // Bajo Mono el canal roto no queda en Faulted, asi que Progreso empieza con un canal nuevo.
        kbe.Set_Appserver("localhost", puerto.ToString());
        Login();
        Reiniciar();
        // Progreso recovers like EjecutarSQL and returns the length, 1.
        Assert.Equal(1, kbe.Progreso(new object[] { "p" }, out salida, out error));
        Assert.Equal(new object[] { "p" }, (object[])salida);
    }

    [Fact]
    public void LlamadasDeDataset()
    {
        Login();
        byte[] paquete = { 1, 2, 3 };
        object owner = null;
        object parametros = new object[] { 5 };
        int errores, registros;
        // The server stores the packet under the provider name and returns null, which is expected
        // to come back as DBNull.Value.
        Assert.Equal(DBNull.Value, kbe.AS_ApplyUpdates("dspEmpleados", paquete, -1, out errores, ref owner));
        // The stored packet comes back, and RecsOut is 1 because the provider was found.
        Assert.Equal(paquete, kbe.AS_GetRecords("dspEmpleados", -1, out registros, 0, null, ref parametros, ref owner));
        Assert.Equal(1, registros);
        Assert.Equal("", parametros);
        // The names are the union of both stored maps, so the later AS_Execute on the same
        // provider would not add a second entry.
        Assert.Equal("dspEmpleados", kbe.AS_GetProviderNames());
        object param = new byte[] { 9 };
        kbe.AS_Execute("dspEmpleados", "UPDATE", ref param, ref owner);
        Assert.Equal(new byte[] { 9 }, kbe.AS_GetParams("dspEmpleados", ref owner));
        // AS_DataRequest returns the first element, and DBNull is sent as {""}.
        Assert.Equal("", kbe.AS_DataRequest("dspEmpleados", DBNull.Value));
        Assert.Equal(paquete, kbe.AS_RowRequest("dspEmpleados", paquete, 1, ref owner));
    }

    [Fact]
    public void NoArregloDondeSeEsperaArreglo_DaCOMExceptionConInvalidCast()
    {
        Login();
        // A string where an array is expected must fail with a message naming
        // InvalidCastException.
        COMException ex = Assert.Throws<COMException>(() => kbe.GenerarRMT("texto"));
        Assert.Contains("InvalidCastException", ex.Message);
    }

    [Fact]
    public void Dispose_CierraElCanal()
    {
        Login();
        kbe.Dispose();
        // After Dispose every call is expected to fail, even with the host still open.
        Assert.Throws<COMException>(() => kbe.BuscarFechaServidor());
    }
}
