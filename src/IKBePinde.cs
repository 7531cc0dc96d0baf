/*
 * Declares the COM-visible contract through which COM clients reach the remote service.
 * Set_Appserver gives the address, and the other calls pass loosely typed data, returning integer
 * codes, dates or out parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace KBePindeBD
{
    [ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("98A66262-057B-4BEF-8EF7-C547C6E2687E")]
    public interface IKBePinde
    {
        // Metodo para comunicarse con el ESB remoto.
        void Set_Appserver(string pStIP, string pStPuerto);
        /// <summary>
        /// Input and output are typed Object so COM callers can pass variant arrays; the
        /// implementing class casts them to object arrays.
        /// </summary>
        Int32 ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError);
        Int32 Generic(Object pDataIN, out Object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        Int32 GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        Int32 EjecutarSQL(object pDataIN, out Object pDataOUT, out string pStError);
        Int32 Procesar(object pDataIn, out object pDataOut, out string pStError);
        Int32 Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
}
