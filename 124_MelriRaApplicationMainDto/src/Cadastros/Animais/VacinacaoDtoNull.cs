/*
 * Null-object vaccination that pins nearly every property to empty, zero, false or MinValue.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class VacinacaoDtoNull : VacinacaoDto
    {
        /// <summary>
        /// A shared empty sequence of ItemDtoNull that covariance exposes as
        /// IEnumerable&lt;ItemDto&gt;.
        /// </summary>
        public override IEnumerable<ItemDto> Itens => Enumerable.Empty<ItemDtoNull>();
        public override string Lote => string.Empty;
        public override string LaboratorioNome => string.Empty;
        public override string VeterinarioReferencia => string.Empty;
        /// <summary>
        /// The only member that overrides both accessors, so it stays writable and keeps what is
        /// assigned. Veterinario is not overridden and keeps the base PessoaDtoNull default and
        /// setter.
        /// </summary>
        public override int NumeroDose { get; set; }
        public override string Observacao => string.Empty;
        public override DateTime DataAplicacao => DateTime.MinValue;
        public override long DavOsGerado => 0;
        public override bool Agendado => false;
        public override bool Aplicada => false;
    }
}
