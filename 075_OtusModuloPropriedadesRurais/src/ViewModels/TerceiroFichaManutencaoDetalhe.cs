/*
 * Detail form for one third-party entry, which TerceiroListaManutencaoDetalhe uses as its form
 * type. ProjectedAsViewModel loads the contraparte choices and the document, name and
 * participation from the TerceiroDto. AtualizarDto copies the selected type and the edited fields
 * back before the base update runs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PropriedadesRurais.ViewModels
{
    public class TerceiroFichaManutencaoDetalhe : FichaManutencaoDetalheBase<TerceiroDto>
    {
        public TerceiroFichaManutencaoDetalhe(TerceiroDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Holds name/value pairs for every TipoContraparte. The selected pair's Value becomes the
        /// DTO's TipoContraparte.
        /// </summary>
        public Lista<KeyValuePair<string, TipoContraparte>> TiposContraparte
        {
            get { return GetProperty(() => TiposContraparte); }
            set { SetProperty(() => TiposContraparte, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only values count as missing.
        /// Nome follows the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Documento' é obrigatório.")]
        public string Documento
        {
            get { return GetProperty(() => Documento); }
            set { SetProperty(() => Documento, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        public decimal Participacao
        {
            get { return GetProperty(() => Participacao); }
            set { SetProperty(() => Participacao, value); }
        }

        /// <summary>
        /// The method returns without changes when dto is null or is not a TerceiroDto.
        /// TiposContraparte is dereferenced, so ProjectedAsViewModel must have filled it first.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            TerceiroDto terceiroDto = dto as TerceiroDto;

            if (terceiroDto == null)
            {
                return;
            }

            terceiroDto.TipoContraparte = this.TiposContraparte.ItemSelecionado.Value;
            terceiroDto.Documento = this.Documento;
            terceiroDto.Nome = this.Nome;
            terceiroDto.Participacao = this.Participacao;

            // The base update runs only after the fields above are copied.
            base.AtualizarDto(ref terceiroDto);
        }

        public override void ProjectedAsViewModel()
        {
            // The list is rebuilt on every projection and positioned on the pair whose Value
            // equals Dto.TipoContraparte.
            this.TiposContraparte = new Lista<KeyValuePair<string, TipoContraparte>>();
            this.TiposContraparte.Adicionar(HelperEnum.ObterParDeValores<TipoContraparte>());
            this.TiposContraparte.Posicionar(x => x.Value == this.Dto.TipoContraparte);
            this.Documento = this.Dto.Documento;
            this.Nome = this.Dto.Nome;
            this.Participacao = this.Dto.Participacao;
        }
    }
}
