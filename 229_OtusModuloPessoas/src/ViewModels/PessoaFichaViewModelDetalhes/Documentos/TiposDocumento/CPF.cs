/*
 * Document type for the individual taxpayer number, sorted under Codigo 5 and edited with
 * DocumentoBaseViewModel. Its simple mask has eleven 0 positions, each needing a digit, with dots
 * and a dash as literals.
 */
using System;
using DevExpress.Xpf.Editors;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CPF : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CPF - Cadastro de Pessoa Física"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo => 5;

        public override MaskType TipoMascara => MaskType.Simple;

        public override string Mascara => "000.000.000-00";
    }
}
