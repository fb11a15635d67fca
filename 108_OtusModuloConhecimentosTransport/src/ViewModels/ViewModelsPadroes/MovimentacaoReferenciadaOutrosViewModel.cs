/*
 * Edits a referenced document of the "other" kind, which holds an originating document type, a
 * description, a number, an issue date and a total. ProjectedAsViewModel rebuilds the type list
 * from the enum, selects the Dto's type, copies the Dto values into the bound properties, and then
 * calls the base projection. AtualizarDto writes the same values back to a
 * ConhecimentoTransporteEletronicoNfeDto, sets IsOutros, and then hands off to the base.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Exceptions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class MovimentacaoReferenciadaOutrosViewModel : MovimentacaoReferenciadaBaseViewModel
    {
        public MovimentacaoReferenciadaOutrosViewModel(ConhecimentoTransporteEletronicoNfeDto baseDto) : base(baseDto)
        {
        }

        public override string Modelo => "Outros";
        public override string ModeloToText => "Outros";

        /// <summary>
        /// This reads ItemSelecionado, so it depends on ProjectedAsViewModel having built and
        /// positioned TiposDocumentosOriginarios first.
        /// </summary>
        public override string DescricaoListaToText => $"Tipo: {TiposDocumentosOriginarios.ItemSelecionado.Value.RetornarDescricao()} Número: {Numero}";

        public override bool IsOutros => true;

        public Lista<KeyValuePair<string, TipoDocumentoOriginario>> TiposDocumentosOriginarios { get; set; }

        public string DescricaoOutros
        {
            get => GetProperty(() => DescricaoOutros);
            set => SetProperty(() => DescricaoOutros, value);
        }

        public long Numero
        {
            get => GetProperty(() => Numero);
            set => SetProperty(() => Numero, value);
        }

        public DateTime DataEmissao
        {
            get => GetProperty(() => DataEmissao);
            set => SetProperty(() => DataEmissao, value);
        }

        public decimal ValorTotalNota
        {
            get => GetProperty(() => ValorTotalNota);
            set => SetProperty(() => ValorTotalNota, value);
        }

        public override void ProjectedAsViewModel()
        {
            // The list is recreated on every projection, so a repeated call does not add duplicate
            // enum pairs.
            TiposDocumentosOriginarios = new Lista<KeyValuePair<string, TipoDocumentoOriginario>>();
            TiposDocumentosOriginarios.Adicionar(HelperEnum.ObterParDeValores<TipoDocumentoOriginario>());
            // Posicionar selects the pair whose value matches the type stored in the Dto.
            TiposDocumentosOriginarios.Posicionar(x => x.Value == Dto.TipoDocumentoOriginario);

            DescricaoOutros = Dto.DescricaoOutros;
            Numero = Dto.Numero;
            DataEmissao = Dto.DataEmissao;
            ValorTotalNota = Dto.ValorTotalNota;

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // When given a dto of any other type, the method returns without writing anything and
            // without calling the base.
            if (!(dto is ConhecimentoTransporteEletronicoNfeDto documento)) return;

            documento.TipoDocumentoOriginario = TiposDocumentosOriginarios.ItemSelecionado.Value;
            documento.DescricaoOutros = DescricaoOutros;
            documento.Numero = Numero;
            documento.DataEmissao = DataEmissao;
            documento.ValorTotalNota = ValorTotalNota;
            // IsOutros is overridden to true in this class, so the document is always flagged as
            // "other".
            documento.IsOutros = IsOutros;

            base.AtualizarDto(ref documento);
        }
    }
}
