// Plain stand-in for the remote application server that KBePinde calls. The real server holds
// the business logic and its database; this one answers each operation from what it receives.
// Usage: KBePindeWCF.exe <puerto>  (listens on net.tcp://localhost:<puerto>/KBePindeWCF)
using KBePindeBD.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace KBePindeWCF
{
    // Una instancia por sesion: cada canal del cliente tiene su propio login y sus datos. Bajo Mono
    // el texto de una FaultException llega al cliente solo con IncludeExceptionDetailInFaults.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servicio : IKBePindeWCF
    {
        bool logueado;
        Dictionary<string, object> datos = new Dictionary<string, object>();
        Dictionary<string, object> parametros = new Dictionary<string, object>();

        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(Servicio));
            host.AddServiceEndpoint(typeof(IKBePindeWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/KBePindeWCF");
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            Abrir(int.Parse(args[0]));
            Console.WriteLine("KBePindeWCF escuchando en net.tcp://localhost:" + args[0] + "/KBePindeWCF");
            Thread.Sleep(Timeout.Infinite);
        }

        void ValidarSesion()
        {
            if (!logueado) throw new FaultException("La sesion no ha realizado ProgramLogin");
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (pDataIN == null || pDataIN.Length == 0 || Convert.ToString(pDataIN[0]) == "")
            {
                pDataOUT = new object[0];
                pStError = "Falta el codigo de usuario";
                return 1;
            }
            logueado = true;
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pStError = "";
            return Generic(pDataIN, out pDataOUT);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return EjecutarSQL(pDataIn, out pDataOut, out pStError);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return EjecutarSQL(pDataIn, out pDataOut, out pStError);
        }

        public DateTime BuscarFechaServidor()
        {
            ValidarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            ValidarSesion();
            Console.WriteLine("ActualizarSalidas: " + pStCodProg);
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            ValidarSesion();
            Console.WriteLine("AsignaEmpresa: " + string.Join(", ", pDataIN));
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            ValidarSesion();
            pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe " + pStParams + " " + pStTipUsua + " " + pStCodUsua)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            ValidarSesion();
            return pDataIN.Length;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            ValidarSesion();
            datos[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            ValidarSesion();
            object data;
            RecsOut = datos.TryGetValue(ProviderName, out data) ? 1 : 0;
            return data;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            ValidarSesion();
            return Data[0];
        }

        public object AS_GetProviderNames()
        {
            ValidarSesion();
            return string.Join(",", datos.Keys.Union(parametros.Keys));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            ValidarSesion();
            object param;
            parametros.TryGetValue(ProviderName, out param);
            return param;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            ValidarSesion();
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            ValidarSesion();
            parametros[ProviderName] = Params;
        }
    }
}
