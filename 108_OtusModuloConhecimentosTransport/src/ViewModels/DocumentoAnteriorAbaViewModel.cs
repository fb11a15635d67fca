/*
 * Auxiliary tab view model that passes the strings "CT-e anterior" and "Chave de acesso e
 * emitente", plus the wrapped view model, to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class DocumentoAnteriorAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public DocumentoAnteriorAbaViewModel(IViewModelDtoBase viewModel)
            : base("CT-e anterior", "Chave de acesso e emitente", viewModel)
        {
        }
        #endregion Construtores
    }
}
