/*
 * Which layout Reporte loads: the accident detail with two subreports, or the task list.
 */
namespace Melvator
{
    public enum TipoReporte
    {
        InvAccDetalle,
        Tareas
    }
}
