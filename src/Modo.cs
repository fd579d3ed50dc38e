/*
 * Form modes; Insercion is an alias with the same value as Nuevo.
 */
namespace Melvator
{
    public enum Modo
    {
        Nuevo,
        Edicion,
        Consulta,
        Insercion = Nuevo
    }
}
