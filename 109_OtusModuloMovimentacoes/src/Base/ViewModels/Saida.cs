/*
 * Movement type entry for outgoing movements, labelled "Saída" and tied to the
 * MovimentacaoSaidaListaView view name, with all behaviour inherited from its base class.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// ItemTipoMovimentacao de tipo Saída
    /// </summary>
    public class Saida : ItemTipoMovimentacaoReferenciada
    {
        public Saida()
            : base("Saída", "MovimentacaoSaidaListaView")
        {
        }
    }
}
