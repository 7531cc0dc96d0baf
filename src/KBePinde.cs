/*
 * Exposes the remote session service to COM clients by forwarding each call through the one WCF
 * channel held in com and converting WCF errors into COMException. Set_Appserver must run first to
 * build that channel, and the input of the last ProgramLogin is kept so InicializaServer can
 * rebuild the channel and repeat the login. Several methods first turn COM variants such as DBNull
 * into object[] arguments the service contract expects. Every method rethrows service faults at
 * once. On communication failures or timeouts, some methods reconnect and retry once, some report
 * the inactivity message, and two return 0 with the error text.
 */
using KactusDiscovery;
using KBePindeBD.ServiceReference;
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace KBePindeBD
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("18EB2B51-EEA4-4886-8917-3C8C62632B0E")]
    [ProgId("KBePindeBD.KBePinde")]
    public class KBePinde : IKBePinde, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Appended to the exception type name when a communication failure or timeout is reported
        /// without retry, so the COM caller sees an inactivity-expired message asking the user to
        /// sign in again.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Replaced on each Set_Appserver call. Every forwarding method dereferences it inside its
        /// try, so a call made before Set_Appserver fails with a NullReferenceException that the
        /// general catch turns into a COMException.
        /// </summary>
        KBePindeBD.ServiceReference.IKBePindeWCF com; //Variable de representacion del WCF.
        //Constructor de la clase KBePinde
        public KBePinde()
        {
        }
        /// <summary>
        /// Last login input, saved by ProgramLogin so InicializaServer can replay the same login on
        /// a new channel; g_data_out and g_Txterror only receive the results of that replay.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        /// <summary>
        /// Address from the last Set_Appserver call, reused by InicializaServer to rebuild the
        /// channel to the same endpoint.
        /// </summary>
        string g_ip;
        string g_puerto;
        /// <summary>
        /// Rebuilds the channel and repeats the last login; the retry paths call it before
        /// resending the failed request. A login result of 1 is raised as a COMException with the
        /// service's error text. Because ProgramLogin returns 0 on communication failures and
        /// timeouts, a login that cannot reach the server does not throw here, and the caller's
        /// retry is sent anyway.
        /// </summary>
        void InicializaServer()
        {
            // Must come before the login so the replayed login travels on the new channel rather
            // than the one that just failed.
            Set_Appserver(g_ip, g_puerto);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }
        //Metodo para asignar la IP y puerto del ESB remoto y generar conexion.
        public void Set_Appserver(string pStIP, string pStPuerto)
        {
            g_ip = pStIP;
            g_puerto = pStPuerto;
            // A new wrapper and channel are made on every call. The previous channel, often
            // faulted by then, is aborted so its session is released.
            if (com != null) ((IClientChannel)com).Abort();
            com = new ServiceWrapper<IKBePindeWCF>(pStIP, pStPuerto).Channel;
        }

        /// <summary>
        /// Forwards a delta of changes to the service. A null result becomes DBNull.Value, which
        /// COM interop hands to the client as a null variant.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object ret;
            try
            {
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return DBNull.Value;
                return ret;
            }
            catch (FaultException ex)
            {
                // FaultException derives from CommunicationException, so this clause must stay
                // before the next one. A fault reported by the service is passed on as a
                // COMException with its message and is never retried.
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                // One reconnect and one retry. An exception thrown by the retry is not handled by
                // the later catch clauses of this try, so it leaves the method as thrown and is
                // not wrapped in a COMException.
                InicializaServer();
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return DBNull.Value;
                return ret;
            }
            catch (TimeoutException ex)
            {
                // Timeouts get the same single reconnect and retry here, while several other
                // methods report the inactivity message instead.
                InicializaServer();
                ret = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return DBNull.Value;
                return ret;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a failed cast or a missing channel, is reported with
                // its type name placed directly before its message, with no separator.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Normalizes the COM arguments before forwarding. CommandText is never sent as null, a
        /// DBNull Params becomes an empty string, and Params always travels as an object[].
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut,
                                                int Options, string CommandText, ref
                                                object Params, ref object OwnerData)
        {
            if (CommandText == null) CommandText = "";//Adaptacion para que no envie nulos al metodo WCF
            if (Params is System.DBNull) Params = "";//Adaptacion para que no envie nulos al metodo WCF
            object[] Parametros;
            // An array passes through unchanged and any other value is wrapped. For example,
            // Params = DBNull becomes "" above and then the one-element array {""}, and Params = 5
            // becomes {5}.
            if (Params is object[] && !(Params is DBNull))
            {
                Parametros = (object[])Params;
            }
            else
            {
                Parametros = new object[1];
                Parametros[0] = Params;
            }
            object ret;
            try
            {
                ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref
                                                Parametros, ref OwnerData);
                // The array the service returns by reference stays in Parametros and is not copied
                // back, so the caller's Params always ends as an empty string.
                Params = ""; //Novelty: Se vacia el parametro porque el parametro es RYO (
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                // Same single reconnect and retry as AS_ApplyUpdates, reusing the Parametros array
                // built before the try.
                InicializaServer();
                ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref
                                                Parametros, ref OwnerData);
                Params = ""; //Novelty: Se vacia el parametro porque el parametro es RYO (
                return ret;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                ret = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref
                                                Parametros, ref OwnerData);
                Params = ""; //Novelty: Se vacia el parametro porque el parametro es RYO (
                return ret;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Only communication failures are retried here. Timeouts are reported as the exception
        /// type name followed directly by the inactivity message, without reconnecting.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] Parametros;
            // Any value other than DBNull must already be an object[]. This cast is outside the
            // try, so another type raises an InvalidCastException that is not turned into a
            // COMException.
            if (!(Data is System.DBNull))
            {
                Parametros = (object[])Data;
            }
            else
            {
                // DBNull is sent as the one-element array {""}.
                Parametros = new object[1];
                Parametros[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, Parametros);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, Parametros);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Returns whatever the service sends without mapping null to DBNull as AS_ApplyUpdates
        /// does; failure handling matches AS_DataRequest.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// OwnerData is passed straight through by reference, so the value the service returns
        /// reaches the COM caller; failure handling matches AS_DataRequest.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Forwards the row request unchanged, with the same retry on communication failure and the
        /// same inactivity report on timeout as AS_DataRequest.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType,
                ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the other AS_ methods, a communication failure is not retried. It is reported as
        /// a COMException with only the WCF message, while a timeout carries the inactivity
        /// message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params,
                ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        // Inicia Metodos de la Interface

        // Metodo para realizar el ProgramLogin al WCF
        public Int32 ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the cast, so InicializaServer replays exactly this input later,
                // even when this attempt fails.
                g_data_in = p_data_in;
                // A non-array input fails here with InvalidCastException, which the last catch
                // reports as a COMException carrying only the exception message, with no type
                // name.
                Object[] pDataIN = (Object[])p_data_in;
                Object[] pDataOUT;
                // The service's integer result is returned unchanged; InicializaServer throws when
                // a replayed login returns 1.
                Int32 ret = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException cex)
            {
                // Communication failures and timeouts do not throw. The method returns 0, sets
                // p_data_out to the boxed integer 0 and puts the WCF message in p_txtError.
                p_data_out = 0;
                p_txtError = cex.Message;
                return 0;
            }
            catch (TimeoutException tex)
            {
                p_data_out = 0;
                p_txtError = tex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        // Metodo para llmar a un Metodo Generico
        public Int32 Generic(Object pDataIN, out Object pDataOUT)
        {
            Object[] arg;
            Object[] pDataOut;
            // DBNull is sent as {""}. Any other value must be an object[], and since this cast is
            // outside the try, another type raises an InvalidCastException that is not converted
            // to a COMException.
            if (pDataIN is System.DBNull)
            {
                arg = new object[1];
                arg[0] = "";
            }
            else
            {
                arg = (Object[])pDataIN;
            }
            try
            {
                Int32 ret = com.Generic(arg, out pDataOut);
                pDataOUT = pDataOut;
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                // No reconnect here: both communication failures and timeouts are reported as the
                // exception type name followed by the inactivity message.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        // Metodo para buscar la fecha y hora del servidor
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                // From here on, the type name and the text are joined with two spaces, for example
                // the TimeoutException type name, two spaces, then the inactivity message. This
                // method never retries.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para cerrar el Programa
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // Same non-retrying handling as BuscarFechaServidor. Nothing is returned, so
                // success is signalled only by the absence of an exception.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para generar el path del programa que se va a lanzar
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast is inside the try, so a non-array pArrPrograma reaches the last catch
                // and becomes a COMException with its type name. The three strings are passed as
                // given.
                object[] pDataIN = (Object[])pArrPrograma;
                object[] pDataOut;
                com.BuscarPathProgramaArreglo(pDataIN, pStParams, pStTipUsua, pStCodUsua, out pDataOut);
                pDataOUT = pDataOut;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para generar Archico para los Informes
        public Int32 GenerarRMT(object pDataIN)
        {
            try
            {
                // The service's integer is returned unchanged. A non-array argument becomes a
                // COMException through the last catch, and failures are never retried.
                object[] arg = (Object[])pDataIN;
                Int32 ret = com.GenerarRMT(arg);
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para asignar la empresa seleccionada por el usuario cuando el WCF este generico
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // Same cast and error handling as GenerarRMT, with no result to return.
                object[] arg = (Object[])pDataIN;
                com.AsignaEmpresa(arg);
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + this.Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para el manejo de funciones SQL como el EspCostos o EspNomi
        public Int32 EjecutarSQL(object pDataIN, out Object pDataOUT, out string pStError)
        {
            // Starts as an empty array only so the variable is assigned; the retry paths cast
            // pDataIN again instead of reading it.
            object[] arg = {};
            try
            {
                arg = (Object[])pDataIN;
                Object[] pDataOut;
                Int32 ret = com.EjecutarSQL(arg, out pDataOut, out pStError);
                pDataOUT = pDataOut;
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                // Communication failures and timeouts get one reconnect and one retry. A failed
                // cast would already have gone to the last catch, so reaching here means the
                // recast of pDataIN succeeds as it did before.
                InicializaServer();
                arg = (Object[])pDataIN;
                Object[] pDataOut;
                Int32 ret = com.EjecutarSQL(arg, out pDataOut, out pStError);
                pDataOUT = pDataOut;
                return ret;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                arg = (Object[])pDataIN;
                Object[] pDataOut;
                Int32 ret = com.EjecutarSQL(arg, out pDataOut, out pStError);
                pDataOUT = pDataOut;
                return ret;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        // Metodo para el manejo de funciones SQL como el Procesar o Progreso
        public Int32 Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] arg;
            try
            {
                arg = (Object[])pDataIn;
                Object[] pDataOutX;
                Int32 ret = com.Procesar(arg, out pDataOutX, out pStError);
                pDataOut = pDataOutX;
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException cex)
            {
                // No reconnect here. As in ProgramLogin, a communication failure or timeout
                // returns 0, with pDataOut set to the boxed integer 0 and the WCF message in
                // pStError.
                pDataOut = 0;
                pStError = cex.Message;
                return 0;
            }
            catch (TimeoutException tex)
            {
                pDataOut = 0;
                pStError = tex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors EjecutarSQL: one reconnect and retry on a communication failure or timeout, and
        /// other failures reported as the type name, two spaces and the message.
        /// </summary>
        public Int32 Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] arg = {};
            try
            {
                arg = (Object[])pDataIn;
                Object[] pDataOutX;
                Int32 ret = com.Progreso(arg, out pDataOutX, out pStError);
                pDataOut = pDataOutX;
                return ret;
            }
            catch (FaultException ex)
            {
                System.Runtime.InteropServices.COMException vex = new System.Runtime.InteropServices.COMException(ex.Message);
                throw vex;
            }
            catch (CommunicationException ex)
            {
                InicializaServer();
                arg = (Object[])pDataIn;
                Object[] pDataOutX;
                Int32 ret = com.Progreso(arg, out pDataOutX, out pStError);
                pDataOut = pDataOutX;
                return ret;
            }
            catch (TimeoutException ex)
            {
                InicializaServer();
                arg = (Object[])pDataIn;
                Object[] pDataOutX;
                Int32 ret = com.Progreso(arg, out pDataOutX, out pStError);
                pDataOut = pDataOutX;
                return ret;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Releases the current channel. A faulted channel is aborted because closing a faulted WCF
        /// channel throws; otherwise Close lets the session end normally.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }



    }
}
