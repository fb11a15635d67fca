/*
 * Edits a CNH document, mapping number, UF, issuing body, issue date, category, series and expiry
 * between the view model and the Documento's CnhDto sub-object rather than its top-level number.
 * DateTime.MinValue in the DTO stands for an unset date. It is shown as null on projection, and
 * null is written back as MinValue.
 */
using System;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes
{
    public class DocumentoCNHViewModel : DocumentoUFExpedicaoEmissorViewModel
    {
        public DocumentoCNHViewModel(Documento dto) : base(dto)
        {
        }

        public DateTime? DataValidade
        {
            get { return GetProperty(() => DataValidade); }
            set { SetProperty(() => DataValidade, value); }
        }

        public string Categoria
        {
            get { return GetProperty(() => Categoria); }
            set { SetProperty(() => Categoria, value); }
        }

        public string Serie
        {
            get { return GetProperty(() => Serie); }
            set { SetProperty(() => Serie, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Setting Numero also runs the base duplicate check, which returns immediately because
            // a CNH is neither CPF nor CNPJ.
            Numero = base.Dto.CnhDto.Numero;
            Uf = Dto.CnhDto.Uf;
            OrgaoEmissor = Dto.CnhDto.OrgaoEmissor;
            DataExpedicao = Dto.CnhDto.DataExpedicao == DateTime.MinValue ? null : (DateTime?)Dto.CnhDto.DataExpedicao;
            Categoria = Dto.CnhDto.Categoria;
            Serie = Dto.CnhDto.Serie;
            DataValidade = Dto.CnhDto.DataValidade == DateTime.MinValue ? null : (DateTime?)Dto.CnhDto.DataValidade;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var documento = dto as Documento;
            if (documento == null) { return; }


            documento.CnhDto.Numero = Numero;
            documento.CnhDto.Uf = Uf;
            documento.CnhDto.Categoria = Categoria;
            // An empty expiry date is stored as DateTime.MinValue, matching how
            // ProjectedAsViewModel reads it.
            documento.CnhDto.DataValidade = DataValidade ?? DateTime.MinValue;
            documento.CnhDto.Serie = Serie;
            documento.CnhDto.OrgaoEmissor = OrgaoEmissor;
            documento.CnhDto.DataExpedicao = DataExpedicao ?? DateTime.MinValue;
        }


    }
}
