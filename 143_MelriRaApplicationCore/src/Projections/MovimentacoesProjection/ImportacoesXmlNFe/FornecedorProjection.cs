/*
 * Creates a supplier Pessoa from the issuer group of an imported NF-e. Morfar fills in the name, a
 * fixed import note, a classification, CPF/CNPJ, trade name, municipal registration and CNAE, and
 * attaches a fresh Genero and Fornecedor. It then calls MorfarCarteira, which builds the wallet
 * from the address built by EnderecoProjection, an optional fixed phone and a state registration
 * tied to the address's UF.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class FornecedorProjection
    {
        public static Pessoa Morfar(this Emit emit)
        {
            // Classification is 5 when CRT equals 1 and 1 for any other CRT. The trade name falls
            // back to xNome when xFant is null.
            return emit.IsNull() ? null : FluentFactory<PessoaFactory>.Init()
                .SetarNome(emit.xNome)
                .SetarObservacao("Cadastro efetuado através da rotina de importação de NFe do módulo Compras")
                .SetarClassificacao(emit.CRT == 1 ? 5 : 1)
                .SetarGenero(FluentFactory<GeneroFactory>.Init().Criar())
                .SetarCPF(emit.CPF)
                .SetarCNPJ(emit.CNPJ)
                .SetarFornecedor(FluentFactory<FornecedorFactory>.Init().Criar())
                .SetarNomeFantasia(emit.xFant ?? emit.xNome)
                .SetarRegistroMunicipal(emit.IM)
                .SetarCarteira(emit.MorfarCarteira())
                .SetarCNAE(emit.CNAE)
                .Criar();
        }

        /// <summary>
        /// Reads emit.enderEmit directly for the phone and the UF, so emit and its address group
        /// must both be non-null here. A phone is created only when fone is non-empty; otherwise
        /// the principal phone is null.
        /// </summary>
        public static Carteira MorfarCarteira(this Emit emit)
        {
            TelefoneFixo telefone = null;
            if (!string.IsNullOrEmpty(emit.enderEmit.fone))
            {
                telefone = FluentFactory<TelefoneFactory>.Init().SetarNumero(emit.enderEmit.fone).Criar<TelefoneFixo>();
            }

            return FluentFactory<CarteiraFactory>.Init()
                .SetarEnderecoPrincipal(emit.enderEmit.Morfar()) // aqui endereço é validado com objetao nulo na propria funçaõ
                .SetarTelefonePrincipal(telefone)
                .SetarIE(FluentFactory<IEFactory>.Init()
                    .SetarNumero(emit.IE)
                    .SetarUf(UFValueObjectService.ObterPorSigla(emit.enderEmit.UF))
                    .Criar()
                )
                .Criar();
        }
    }
}
