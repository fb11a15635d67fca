/*
 * Fills the document identifiers of a 0150 register from a person's history entry, then runs the
 * 0175 step for that same register.
 */
using MelriRa.Application.Main.Services.GenericEntity.Fisica;
using MelriRa.Application.Main.Services.GenericEntity.Juridica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.LancamentosFiscais;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Main;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Infrastructure.Data.Core.Helpers;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        private void BuscaInformacaoRegistro0150(IRegistro0150 registro0150, PessoaHistorico pessoaHistorico)
        {
            // Type patterns never match null, so a null entry, or one of neither kind, leaves CPF,
            // CNPJ and SUFRAMA untouched, but the 0175 step below still runs.
            switch (pessoaHistorico)
            {
                case FisicaHistorico fisicaHistorico:
                    // A physical person sets only CPF; CNPJ and SUFRAMA keep whatever values they
                    // already held.
                    registro0150.CPF = fisicaHistorico.Cpf;
                    break;
                case JuridicaHistorico juridicaHistorico:
                    registro0150.CNPJ = juridicaHistorico.Cnpj;
                    registro0150.SUFRAMA = juridicaHistorico.Suframa;
                    break;
            }
            // The lambda forwards its argument, together with this same register, to
            // SetarPropriedades0175; whether and when it is invoked, and with which value, is
            // decided by SetarRegistro0175.
            SetarRegistro0175(registro0150, registro0175Anterior => SetarPropriedades0175(registro0150, registro0175Anterior));
        }
    }
}
