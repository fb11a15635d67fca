/*
 * Read-only view of a fiscal document line item that extends IItem, so it also carries Ativo, and
 * raises property-change notifications.
 */
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IItemDocumentoFiscal : IItem, INotifyPropertyChanged
    {
        int NumeroItem { get; }
        string Codigo { get; }

        string Descricao { get; }

        string UnidadeMedida { get; }

        decimal Quantidade { get; }

        decimal Total { get; }

        decimal TotalLiquido { get; }

        decimal PrecoUnitario { get; }

        /// <summary>
        /// Cancelar takes an AutorizacaoDto and is the only member here that acts on the item.
        /// </summary>
        void Cancelar(AutorizacaoDto autorizacaoDto);
    }
}
