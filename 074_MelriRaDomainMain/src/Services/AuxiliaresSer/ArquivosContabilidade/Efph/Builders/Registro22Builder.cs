/*
 * Maps a stored person snapshot into a Registro22 accounting-file record. Callers start with
 * Criar, set the person through ComPessoa, then call CriarRegistro22 on the returned builder. The
 * person must be set first, because the mapping reads its fields directly.
 */
using System.Numerics;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro22Builder
    {
        public virtual PessoaHistorico Pessoa { get; protected set; }

        private Registro22Builder()
        { }

        private Registro22Builder(PessoaHistorico pessoa)
        {
            Pessoa = pessoa;
        }

        /// <summary>
        /// Returns a new builder that carries the current Pessoa, so ComPessoa hands back a
        /// separate instance while the original builder also keeps that person.
        /// </summary>
        protected virtual Registro22Builder Build()
        {
            return new Registro22Builder(Pessoa);
        }

        public static Registro22Builder Criar()
        {
            return new Registro22Builder();
        }

        public virtual Registro22Builder ComPessoa(PessoaHistorico pessoa)
        {
            Pessoa = pessoa;

            return Build();
        }

        /// <summary>
        /// A missing address gives a null street and district, an empty CEP and municipality, and a
        /// country code of 0.
        /// </summary>
        public virtual Registro22 CriarRegistro22()
        {
            return Registro22.Criar().ComNome(Pessoa.Nome)
                                    .ComInscricao(Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
                                    .ComInscricaoEstadual(Pessoa.Ie)
                                    .ComEndereco(Pessoa.EnderecoPrincipal?.Logradouro)
                                    .ComBairro(Pessoa.EnderecoPrincipal?.Bairro)
                                    .ComCep(Pessoa.EnderecoPrincipal?.Cep?.ApenasNumeros() ?? Pessoa.EnderecoPrincipal?.CodigoPostal?.ApenasNumeros() ?? string.Empty)
                                    .ComMunicipio(Pessoa.EnderecoPrincipal?.Municipio?.Nome ?? string.Empty)
                                    .ComCodigoContabil(0)
                                    .ComCeiNit((string)null)
                                    .ComInscricaoMunicipal(Pessoa.To<JuridicaHistorico>()?.RegistroMunicipal ?? Pessoa.To<FisicaHistorico>()?.RegistroMunicipal ?? string.Empty)
                                    .ComTelefone(Pessoa.TelefonePrincipal)
                                    .ComNomeFantasia(Pessoa.To<JuridicaHistorico>()?.NomeFantasia)
                                    .ComCodigoPais(Pessoa.EnderecoPrincipal?.ObterPais().CodigoBacen ?? 0);
        }
    }
}
