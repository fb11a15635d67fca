/*
 * Builds DescontinuidadeEncerrante instances through chained setters, each storing one value and
 * returning the same factory, followed by a Criar call. Criar looks only at the motive to choose
 * the result type. SubstituicaoPlacaComChip produces a DescontinuidadeEncerranteSubstituicaoPlaca
 * fed with the plate-replacement data: company, technician, seals and the encerrante values before
 * and after. Any other motive produces the base entity from the record, justification and measures
 * alone. No setter validates its input, and setters may be called in any order or repeated, with
 * the last value winning.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class DescontinuidadeEncerranteFactory
    {
        /// <summary>
        /// Fields never set keep their defaults when Criar runs: null for the strings, seal
        /// sequences and Pessoa, DateTime.MinValue for the date and 0 for both encerrante values.
        /// </summary>
        private String _cnpjDaEmpresaQueEfetuouASubstituicao;
        private String _cpfDoTecnicoQueEfetuouASubstituicao;
        private DateTime _dataSubstituicao;
        private Pessoa _empresa;
        private String _justificativa;
        private IEnumerable<LacreBomba> _lacresAplicados;
        private IEnumerable<LacreBomba> _lacresRemovidos;
        private String _medidasAdotadas;
        private MotivoDescontinuidade _motivoDescontinuidade;
        private String _nomeInterventor;
        /// <summary>
        /// Required on the non-replacement path, because the base entity constructor reads
        /// properties from it and a null record throws there.
        /// </summary>
        private RegistroQuebraContinuidadeEncerrante _registroQuebraContinuidadeEncerrante;
        private decimal _valorEncerranteAntesSubstituicao;
        private decimal _valorEncerranteAposSubstituicao;

        public virtual DescontinuidadeEncerranteFactory SetarRegistroQuebraContinuidadeEncerrante(RegistroQuebraContinuidadeEncerrante registroQuebraContinuidadeEncerrante)
        {
            _registroQuebraContinuidadeEncerrante = registroQuebraContinuidadeEncerrante;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarMotivoDescontinuidade(MotivoDescontinuidade motivoDescontinuidade)
        {
            _motivoDescontinuidade = motivoDescontinuidade;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarJustificativa(String justificativa)
        {
            _justificativa = justificativa;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarMedidasAdotadas(String medidasAdotadas)
        {
            _medidasAdotadas = medidasAdotadas;
            return this;
        }

        /// <summary>
        /// Used only when the motive is SubstituicaoPlacaComChip, like every setter from here
        /// through SetarValorEncerranteAposSubstituicao.
        /// </summary>
        public virtual DescontinuidadeEncerranteFactory SetarEmpresa(Pessoa empresa)
        {
            _empresa = empresa;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarNomeInterventor(String nomeInterventor)
        {
            _nomeInterventor = nomeInterventor;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarDataSubstituicao(DateTime dataSubstituicao)
        {
            _dataSubstituicao = dataSubstituicao;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarCnpjDaEmpresaQueEfetuouASubstituicao(String cnpjDaEmpresaQueEfetuouASubstituicao)
        {
            _cnpjDaEmpresaQueEfetuouASubstituicao = cnpjDaEmpresaQueEfetuouASubstituicao;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarCpfDoTecnicoQueEfetuouASubstituicao(String cpfDoTecnicoQueEfetuouASubstituicao)
        {
            _cpfDoTecnicoQueEfetuouASubstituicao = cpfDoTecnicoQueEfetuouASubstituicao;
            return this;
        }

        /// <summary>
        /// Keeps the given sequence reference without enumerating it; both LacreBomba sequences are
        /// passed on only on the SubstituicaoPlacaComChip path.
        /// </summary>
        public virtual DescontinuidadeEncerranteFactory SetarLacresAplicados(IEnumerable<LacreBomba> lacresAplicados)
        {
            _lacresAplicados = lacresAplicados;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarLacresRemovidos(IEnumerable<LacreBomba> lacresRemovidos)
        {
            _lacresRemovidos = lacresRemovidos;
            return this;
        }
        /// <summary>
        /// Both encerrante values default to 0 when unset, so a plate replacement built without
        /// them passes 0 for the before and after readings.
        /// </summary>
        public virtual DescontinuidadeEncerranteFactory SetarValorEncerranteAntesSubstituicao(decimal valorEncerranteAntesSubstituicao)
        {
            _valorEncerranteAntesSubstituicao = valorEncerranteAntesSubstituicao;
            return this;
        }

        public virtual DescontinuidadeEncerranteFactory SetarValorEncerranteAposSubstituicao(decimal valorEncerranteAposSubstituicao)
        {
            _valorEncerranteAposSubstituicao = valorEncerranteAposSubstituicao;
            return this;
        }

        /// <summary>
        /// Can be called more than once; each call builds a new object from the current field
        /// values, so the factory can be adjusted and reused.
        /// </summary>
        public virtual DescontinuidadeEncerrante Criar()
        {
            // Example: with motive SubstituicaoPlacaComChip, the subclass receives twelve
            // arguments and the motive itself is not among them. With any other motive, the
            // company, date, CNPJ, CPF, interventor, seals and encerrante values stored here are
            // ignored.
            if (_motivoDescontinuidade != MotivoDescontinuidade.SubstituicaoPlacaComChip)
                return new DescontinuidadeEncerrante(_registroQuebraContinuidadeEncerrante, _motivoDescontinuidade, _justificativa, _medidasAdotadas);
            else
                return new DescontinuidadeEncerranteSubstituicaoPlaca(_registroQuebraContinuidadeEncerrante,
                                                                       _empresa,
                                                                       _justificativa,
                                                                       _medidasAdotadas,
                                                                       _dataSubstituicao,
                                                                       _cnpjDaEmpresaQueEfetuouASubstituicao,
                                                                       _cpfDoTecnicoQueEfetuouASubstituicao,
                                                                       _nomeInterventor,
                                                                       _lacresRemovidos,
                                                                       _lacresAplicados,
                                                                       _valorEncerranteAntesSubstituicao,
                                                                       _valorEncerranteAposSubstituicao
                                                                      );
        }
    }
}
