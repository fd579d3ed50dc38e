/*
 * Starts the program. It reads the connection string named Melvator from the configuration, points
 * DataAccess at that entry's provider, and opens the single form the command line names.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Windows.Forms;

namespace Melvator
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            ConnectionStringSettings cadena = ConfigurationManager.ConnectionStrings["Melvator"];
            // This has to run before any form is made, because every DataAccess call takes its
            // connection from Proveedor. A missing Melvator entry leaves cadena null and throws
            // here.
            DataAccess.Proveedor = DbProviderFactories.GetFactory(cadena.ProviderName);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CrearFormulario(args, cadena.ConnectionString));
        }

        public static Form CrearFormulario(string[] args, string conexion)
        {
            // args[0] names the form and defaults to Tarea. args[1], if given, is the record code
            // and also switches the mode to Edicion. So "PlanCapacitacionDet 42" opens plan 42 for
            // editing, while no second argument gives code 0 and Nuevo. A non-numeric code makes
            // Convert throw.
            string formulario = args.Length > 0 ? args[0] : "Tarea";
            ulong codigo = args.Length > 1 ? Convert.ToUInt64(args[1]) : 0;
            Modo modo = args.Length > 1 ? Modo.Edicion : Modo.Nuevo;
            switch (formulario)
            {
                case "InvestAccidenteDet":
                    InvestAccidenteDet accidente = new InvestAccidenteDet();
                    accidente.conexion = conexion;
                    accidente.modo = modo;
                    accidente._codigo_accidente = codigo;
                    return accidente;
                case "PlanCapacitacionDet":
                    PlanCapacitacionDet plan = new PlanCapacitacionDet();
                    plan.conexion = conexion;
                    plan.modo = modo;
                    plan._codigo_plan = codigo;
                    return plan;
                case "Tarea":
                    Tarea tarea = new Tarea();
                    tarea.conexion = conexion;
                    // Tarea always opens in Consulta, whatever code or mode the arguments carry.
                    tarea.modo = Modo.Consulta;
                    return tarea;
                default:
                    throw new ArgumentException("Formulario desconocido: " + formulario);
            }
        }
    }
}
