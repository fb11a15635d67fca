/*
 * An InternacaoDto whose overrides return fixed values instead of stored data: empty strings,
 * DateTime.MinValue, zero, empty sequences and the Null variants of the related Pessoa, Box, Alta
 * and Obito objects. Nested objects are also Null types, so a caller can read through chains such
 * as Box or Obito without null checks. Proprietario is the one property here with its own backing
 * field and a setter.
 */
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    public class InternacaoDtoNull : InternacaoDto
    {
        /// <summary>
        /// Starts as a PessoaDtoNull, so Proprietario is non-null until a caller assigns something
        /// else. Assigning null through the setter would make the getter return null.
        /// </summary>
        private PessoaDto proprietario = new PessoaDtoNull();

        public override string NomeAnimal

        {
            get

            {
                return String.Empty;
            }
        }
        public override string AnimalToText
        {
            get
            {
                return string.Empty;
            }
        }
        public override string AnimalReferencia
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Unlike the other overrides, this returns whatever was last assigned, so the same
        /// instance comes back on each read until it is replaced.
        /// </summary>
        public override PessoaDto Proprietario

        {
            get
            {

                return proprietario;

            }
            set
            {
                proprietario = value;

            }
        }
        /// <summary>
        /// Reports Ativa here and baixo below rather than a neutral value, so any check on
        /// situation or risk sees an active, low-risk record.
        /// </summary>
        public override SituacaoInternacao SituacaoInternacao
        {
            get
            {
                return SituacaoInternacao.Ativa;
            }
        }
        public override RiscoInternacao RiscoInternacao
        {
            get
            {
                return RiscoInternacao.baixo;
            }
        }
        /// <summary>
        /// A new PessoaDtoNull is built on each read, so two reads return different references.
        /// Box, Alta and Obito below behave the same way.
        /// </summary>
        public override PessoaDto Veterinario

        {
            get
            {

                return new PessoaDtoNull();
            }
        }
        public override string VeterinarioReferencia
        {
            get
            {
                return String.Empty;
            }
        }
        public override BoxDto Box
        {

            get
            {
                return new BoxDtoNull();
            }
        }
        /// <summary>
        /// Zero here, and DateTime.MinValue on the date properties, is the value used when there is
        /// no data.
        /// </summary>
        public override long DavOsGerado
        {
            get
            {
                return 0;
            }
          
        }
        public override DateTime PrevisaoAlta
        {
            get
            {
                return DateTime.MinValue;
            }

        }
        public override string Queixa
        {
            get
            {
                return String.Empty;
            }
        }
        public override string Diagnostico
        {
            get
            {
                return String.Empty;
            }
        }
        public override string Prognostico
        {
            get
            {
                return String.Empty;
            }
        }
        public override string AlergiasMarcacoes
        {
            get
            {
                return String.Empty;
            }
        }
        public override string Usuario
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Enumerable.Empty&lt;PesagemDtoNull&gt;() is returned as IEnumerable&lt;PesagemDto&gt;
        /// through interface covariance. Either way it yields no items, and the same holds for
        /// Veterinarios and Boxes.
        /// </summary>
        public override IEnumerable<PesagemDto> Pesagens
        {
            get
            {
                return Enumerable.Empty<PesagemDtoNull>();
            }
        }
        public override IEnumerable<OcorrenciaDto> Ocorrencias
        {
            get
            {
                return Enumerable.Empty<OcorrenciaDto>();
            }
        }
        public override IEnumerable<RelatoMedicoDto> RelatosMedicos
        {
            get
            {
                return Enumerable.Empty<RelatoMedicoDto>();
            }
        }
        public override IEnumerable<PrescricaoMedicaDto> PrescricoesMedicas
        {
            get
            {
                return Enumerable.Empty<PrescricaoMedicaDto>();
            }
        }
        public override IEnumerable<PessoaDto> Veterinarios
        {
            get
            {
                return Enumerable.Empty<PessoaDtoNull>();
            }
        }
        public override IEnumerable<BoxDto> Boxes
        {
            get
            {
                return Enumerable.Empty<BoxDtoNull>();
            }
        }
        public override AltaDto Alta
        {
            get
            {
                return new AltaDtoNull();
            }
        }
        public override ObitoDto Obito
        {
            get
            {
                return new ObitoDtoNull();
            }
        }
        /// <summary>
        /// False, so this object never reports itself as being edited.
        /// </summary>
        public override bool Edicao
        {
            get
            {
                return false;
            }
           
        }
        public override DateTime DataUltimaEdicao
        {
            get
            {
                return DateTime.MinValue;
            }
          
        }
        public override string Id
        {
            get
            {
                return String.Empty;
            }
    
        }
        public override DateTime DataInclusao
        {
            get
            {
                return DateTime.MinValue;
            }
    
        }
        public override string ToText
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// True even though the record holds no data, which matches SituacaoInternacao returning
        /// Ativa.
        /// </summary>
        public override bool Ativo
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// TimeSpan.Zero, the same value a default TimeSpan has.
        /// </summary>
        public override TimeSpan Versao
        {
            get
            {
                return TimeSpan.Zero;
            }
   
        }
    }
}
