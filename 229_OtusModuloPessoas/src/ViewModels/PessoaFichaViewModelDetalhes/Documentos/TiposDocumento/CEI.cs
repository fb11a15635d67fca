/*
 * Document type for the INSS specific registration, sorted under Codigo 10 and edited with the
 * plain DocumentoBaseViewModel; the factory fills it from CadastroEspecificoINSS.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CEI : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CEI - Cadastro Específico do INSS"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo
        {
            get { return 10; }
        }
    }
}
