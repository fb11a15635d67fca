/*
 * Supplies a placeholder animal: each overridden AnimalDto member returns a fixed value, never
 * null. These values are an empty string, DateTime.MinValue, false, an empty sequence or a
 * placeholder object. Every member is a getter-only expression body, so it keeps no state and
 * builds its value again on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class AnimalDtoNull : AnimalDto
    {
        #region DTO

        public override string Nome => string.Empty;
        public override byte[] Imagem => new byte[0];
        /// <summary>
        /// A fresh PessoaDtoNull is built on each read, so two reads of Proprietario never return
        /// the same reference.
        /// </summary>
        public override PessoaDto Proprietario => new PessoaDtoNull();
        public override string Telefone => string.Empty;
        public override DateTime DataNascimento => DateTime.MinValue;
        public override string Observacao => String.Empty;
        public override EspecieAnimalDto EspecieAnimal => new EspecieAnimalDto();
        public override RacaAnimalDto RacaAnimal => new RacaAnimalDto();
        public override GeneroAnimal Sexo => GeneroAnimal.SemSexo;
        /// <summary>
        /// Vivo reads true while Ativo reads false, so the placeholder counts as living yet
        /// inactive.
        /// </summary>
        public override bool Vivo => true;
        public override bool Castrado => false;
        /// <summary>
        /// The empty sequences are typed by the Null subclasses but returned as the base element
        /// type through IEnumerable covariance; either way they yield no items.
        /// </summary>
        public override IEnumerable<PesagemDto> Pesagens => Enumerable.Empty<PesagemDtoNull>();
        public override IEnumerable<VacinacaoDto> Vacinacoes => Enumerable.Empty<VacinacaoDtoNull>();
        public override IEnumerable<ConsultaDto> Consultas => Enumerable.Empty<ConsultaDtoNull>();
        public override IEnumerable<ReceituarioDto> Receituarios  => Enumerable.Empty<ReceituarioDtoNull>();
        public override IEnumerable<ImpressoAtestadoDto> Impressos => Enumerable.Empty<ImpressoAtestadoDtoNull>();
        public override PersonalizadoDto Personalizado => new PersonalizadoDtoNull();

        #endregion 

        #region EntidadeBase
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        public override bool Edicao => false;
        public override string ToText => string.Empty;
        public override DateTime DataUltimaEdicao => DateTime.MinValue;
        #endregion

    }
}
