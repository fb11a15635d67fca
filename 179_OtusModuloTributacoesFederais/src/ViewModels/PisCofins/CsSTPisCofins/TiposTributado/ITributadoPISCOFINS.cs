/*
 * Contract for the taxed PIS/COFINS variants: each raises change notifications, builds a
 * PISCOFINSDto, and reports its validity and pending messages.
 */
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins.TiposTributado
{
    public interface ITributadoPISCOFINS : INotifyPropertyChanged
    {
        PISCOFINSDto Dto();
        bool Valido { get; }
        string[] Pendencies { get; }
    }
}
