/*
 * Makes CT-e one of the document types in the MDF-e editor. Its CommandParameter opens the CT-e
 * list view and handles the CT-es the user picks. If any picked CT-e is not concluded, the
 * selection is rejected with a dialog. Otherwise the first CT-e's recipient municipality is
 * reported through the base callback. Several CT-es then go to the multi-selection callback, while
 * a single CT-e fills the access key, gross weight and total price.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class ConhecimentoTransporteEletronico : TipoDocumento
    {
        #region Atributos

        /// <summary>
        /// Receives the whole selection when more than one CT-e is picked; in that case this object
        /// fills none of its own fields.
        /// </summary>
        private readonly Action<IEnumerable<ConhecimentoTransporteEletronicoDto>> _selecionouVariosCtes;

        #endregion

        #region Construtores

        public ConhecimentoTransporteEletronico(
            Action<MunicipioDto> indicouDocumentoFiscal, Action<IEnumerable<ConhecimentoTransporteEletronicoDto>> selecionouVariosCtes
            ) : base(indicouDocumentoFiscal)
        {
            _selecionouVariosCtes = selecionouVariosCtes;
        }

        #endregion

        #region Propriedades

        public override string Descricao => "CT-e";

        public override ISelecaoCommandParameter CommandParameter
        {
            get
            {
                var parametro = new SelecaoCommandParameter<IEnumerable<ConhecimentoTransporteEletronicoDto>>(
                    "ConhecimentoTransporteEletronicoListaView",
                    ctes =>
                    {
                        // One CT-e whose situation is not Concluido rejects the entire selection
                        // before any callback runs.
                        if (ctes.Any(y => y.Situacao.Codigo != (int)SituacaoCte.Concluido))
                        {
                            DialogoFactory.MostrarDialogoConfirma("Informe somente CT-es concluídos!");
                            return;
                        }

                        // Runs for both single and multiple selections and reports only the first
                        // CT-e's recipient municipality.
                        IndicouDocumentoFiscal(ctes.FirstOrDefault().Destinatario.EnderecoPrincipal.Municipio);

                        // With two or more CT-es the selection is handed off and the single-CT-e
                        // fields below are left as they were.
                        if (ctes.Any() && ctes.Count() > 1)
                        {
                            _selecionouVariosCtes(ctes);
                            return;
                        }

                        ChaveAcesso = ctes.FirstOrDefault().ChaveAcesso;
                        // Weight and price are sums over the NF-es of the one CT-e; for example,
                        // NF-es with PesoTotal 10 and 15 give PesoBruto 25.
                        PesoBruto = ctes.FirstOrDefault().Nfes.Select(x => x.PesoTotal).Sum();
                        PrecoTotal = ctes.FirstOrDefault().Nfes.Select(x => x.ValorTotalNota).Sum();

                    }, true);

                parametro.AdicionarParametro("OcultarCheckbox", false);

                return parametro;
            }
        }

        public override bool IsCte => true;

        #endregion
    }
}
