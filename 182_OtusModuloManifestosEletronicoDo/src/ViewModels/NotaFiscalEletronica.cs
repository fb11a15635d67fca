/*
 * NF-e option for the MDF-e fiscal documents list. Its selection parameter opens the
 * MovimentacaoSaidaListaView, and the callback checks that every chosen movement is a concluded
 * outgoing NF-e. It then passes the first movement's main municipality to the action given to the
 * base class. A selection of more than one note goes to the constructor's second callback. A
 * single note fills the inherited access key, gross weight and total.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class NotaFiscalEletronica : TipoDocumento
    {
        readonly Action<IEnumerable<MovimentacaoBaseDto>> _selecionouVariasNfes;
        public override string Descricao => "NF-e";
        /// <summary>
        /// The getter is expression-bodied, so each read builds a new SelecaoCommandParameter
        /// around this callback.
        /// </summary>
        public override ISelecaoCommandParameter CommandParameter =>
            new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>("MovimentacaoSaidaListaView", (nfes) =>
           {
               // One wrong item rejects the whole selection, and nothing is reported or copied.
               if (nfes.Any(y => y.Tipo != TipoMovimentacao.NFeSaida || y.Situacao.Codigo != (int)SituacaoMovimentacao.Concluido))
               {
                   DialogoFactory.MostrarDialogoConfirma("Informe somente NF-es concluídas!", false, HorizontalAlignment.Center);
                   return;
               }

               IndicouDocumentoFiscal(nfes.FirstOrDefault().Pessoa.EnderecoPrincipal.Municipio);

               // Several notes are handed on as a batch and the single-document fields are left
               // unchanged; for example, three notes go only to _selecionouVariasNfes.
               if (nfes.Any() && nfes.Count() > 1)
               {
                   _selecionouVariasNfes(nfes);
                   return;
               }

               ChaveAcesso = nfes.FirstOrDefault().ChaveAcesso;
               // A null first element makes the weight 0 instead of failing on this line.
               PesoBruto = nfes.FirstOrDefault()?.PesoBruto ?? 0;
               PrecoTotal = nfes.FirstOrDefault().Total;
           }, true);

        public override bool IsCte => false;

        public NotaFiscalEletronica(Action<MunicipioDto> indicouDocumentoFiscal,
            Action<IEnumerable<MovimentacaoBaseDto>> selecionouVariasNfes)
            : base(indicouDocumentoFiscal)
        {
            _selecionouVariasNfes = selecionouVariasNfes;
        }
    }
}
