/*
 * View model for documents that carry a UF, an issuer and an issue date. It reads and writes all
 * of them on the document's RgDto rather than on the document's own fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoUFExpedicaoEmissorViewModel : DocumentoUFViewModel
    {
        public DocumentoUFExpedicaoEmissorViewModel(Documento dto) : base(dto)
        {

        }

        public DateTime? DataExpedicao
        {
            get { return GetProperty(() => DataExpedicao); }
            set { SetProperty(() => DataExpedicao, value); }
        }

        public string OrgaoEmissor
        {
            get { return GetProperty(() => OrgaoEmissor); }
            set { SetProperty(() => OrgaoEmissor, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Uf = Dto.RgDto.Uf;
            Numero = Dto.RgDto.Numero;
            OrgaoEmissor = Dto.RgDto.OrgaoEmissor;
            // DateTime.MinValue in the DTO means no date. It becomes null here, and AtualizarDto
            // turns null back into MinValue, so an empty date round-trips unchanged.
            DataExpedicao = Dto.RgDto.DataExpedicao != DateTime.MinValue ? Dto.RgDto.DataExpedicao : (DateTime?)null;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var documento = dto as Documento;
            if (documento == null)
            {
                return;
            }
            // Base is not called, so Documento.Uf itself stays as it was; only RgDto changes.
            documento.RgDto.OrgaoEmissor = OrgaoEmissor;
            documento.RgDto.DataExpedicao = DataExpedicao.HasValue ? DataExpedicao.GetValueOrDefault() : DateTime.MinValue;
            documento.RgDto.Numero = Numero;
            documento.RgDto.Uf = Uf;
        }
    }
}
