/*
 * ePharma convênio kind, numbered from 1: the PBM program or the pharmacy.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public enum TipoConvenioPbm
    {
        Pbm =1,
        Farmacia= 2
    }
}
