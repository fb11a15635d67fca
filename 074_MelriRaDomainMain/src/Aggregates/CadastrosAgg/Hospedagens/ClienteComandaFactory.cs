/*
 * Gathers the data for a ClienteComanda one value at a time and then builds it. Each Setar method
 * writes one private field and returns the same factory instance, so calls can be chained in any
 * order, and Criar hands all twelve fields to the ClienteComanda constructor. A value that is
 * never set reaches the constructor as its default: null for the strings, the reference types and
 * the phone list, false for the adult flag and 0 for the comanda. Criar does not clear the fields,
 * so a reused factory carries its earlier values into the next object.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
    using System.Collections.Generic;

    public class ClienteComandaFactory : FactoryEntityBase<ClienteComandaFactory>
    {
        private string _pessoaReferencia;
        private string _pessoaNome;
        private string _pessoaDocumento;
        private string _tipoPessoa;
        private Genero _genero;
        private Raca _raca;
        private Deficiencia _deficiencia;
        private OpcoesDeficiencia _opcaoDficiencia;
        private Pais _nacionalidade;
        /// <summary>
        /// Holds the exact reference passed to SetarTelefone, and Criar passes that same reference
        /// on; the factory makes no copy of the sequence.
        /// </summary>
        private IEnumerable<string> _telefone;
        private bool _isAdulto;
        private int _comanda;

        public virtual ClienteComandaFactory SetarPessoaReferencia(string pessoaReferencia)
        {
            _pessoaReferencia = pessoaReferencia;
            return this;
        }

        public virtual ClienteComandaFactory SetarPessoaNome(string pessoaNome)
        {
            _pessoaNome = pessoaNome;
            return this;
        }

        public virtual ClienteComandaFactory SetarPessoaDocumento(string pessoaDocumento)
        {
            _pessoaDocumento = pessoaDocumento;
            return this;
        }

        public virtual ClienteComandaFactory SetarIsAdulto(bool adulto)
        {
            _isAdulto = adulto;
            return this;
        }
        public virtual ClienteComandaFactory SetarComanda(int comanda)
        {
            _comanda = comanda;
            return this;
        }

        public virtual ClienteComandaFactory SetarTelefone(IEnumerable<string> telefone)
        {
            _telefone = telefone;
            return this;
        }

        public virtual ClienteComandaFactory SetarTipoPessoa(string tipoPessoa)
        {
            _tipoPessoa = tipoPessoa;
            return this;
        }

        public virtual ClienteComandaFactory SetarGenero(Genero genero)
        {
            _genero = genero;
            return this;
        }

        public virtual ClienteComandaFactory SetarRaca(Raca raca)
        {
            _raca = raca;
            return this;
        }

        public virtual ClienteComandaFactory SetarDeficiencia(Deficiencia deficiencia)
        {
            _deficiencia = deficiencia;
            return this;
        }

        public virtual ClienteComandaFactory SetarOpcaoDeficiencia(OpcoesDeficiencia opcaoDeficiencia)
        {
            _opcaoDficiencia = opcaoDeficiencia;
            return this;
        }

        public virtual ClienteComandaFactory SetarNacionalidade(Pais nacionalidade)
        {
            _nacionalidade = nacionalidade;
            return this;
        }

        public virtual ClienteComanda Criar()
        {
            // Arguments follow the constructor's order, not the field order. Reference, name,
            // document, adult flag, comanda and phones come first, then person type, gender, race,
            // deficiency, its option and nationality.
            return new ClienteComanda(_pessoaReferencia, _pessoaNome, _pessoaDocumento, _isAdulto, _comanda, _telefone,
                                        _tipoPessoa, _genero, _raca, _deficiencia, _opcaoDficiencia, _nacionalidade);
        }
    }
}
