/*
 * Document type for the company registration number, sorted first with Codigo 1 and edited with
 * DocumentoBaseViewModel.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Xpf.Editors;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CNPJ : TipoDocumento
    {
        public override int Codigo => 1;

        public override string Descricao
        {
            get { return "CNPJ - Cadastro Nacional de Pessoa Jurídica"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override MaskType TipoMascara => MaskType.Simple;

        /// <summary>
        /// In a DevExpress simple mask each A accepts a letter or a digit, giving 14 input
        /// positions with the dots, slash and dash as fixed literals.
        /// </summary>
        public override string Mascara => "AA.AAA.AAA/AAAA-AA";
    }
}
