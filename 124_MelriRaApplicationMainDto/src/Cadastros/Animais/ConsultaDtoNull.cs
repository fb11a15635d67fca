/*
 * Supplies a ConsultaDto whose overridden properties all report fixed blank values: empty strings,
 * zero, DateTime.MinValue, false and an empty item sequence. Code can hold this instance where a
 * consultation is absent and still read any of these properties without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [NullGuard(ValidationFlags.None)]
    public class ConsultaDtoNull : ConsultaDto
    {
        /// <summary>
        /// Only the getter is overridden, so whatever a setter inherited from ConsultaDto may
        /// store, this getter and the ones below keep returning their fixed value.
        /// </summary>
        public override string VeterinarioReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Anamnese
        {
            get
            {
                return string.Empty;
            }
        }

        public override string SuspeitaClinica
        {
            get
            {
                return string.Empty;
            }
        }

        public override string SinaisClinicos
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Diagnostico
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Tratamento
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Observacao
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ExamesSolicitados
        {
            get
            {
                return string.Empty;
            }
        }

        public override long DavOsGerado
        {
            get
            {
                return 0;
            }
        }

        public override DateTime DataConsulta
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override bool Agendado
        {
            get
            {
                return false;
            }
        }

        public override IEnumerable<Movimentacoes.ItemDto> Itens
        {
            get
            {
                // Enumerable.Empty of ItemDtoNull can be returned as IEnumerable of ItemDto
                // because IEnumerable<T> is covariant, and enumerating it yields no elements.
                return Enumerable.Empty<Movimentacoes.ItemDtoNull>();
            }
        }
    }
}
