/*
 * Groups a FinalidadeMercadoria value, several boolean flags, Cnae and Email strings, and a
 * collection of ConsultaProdutoIMendesDto items. Each string and the collection start non-null,
 * and their setters throw ArgumentNullException on null, so readers never need null checks for
 * them.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto
{
    public class ConsultaIMendesDto
    {
        public FinalidadeMercadoria FinalidadeMercadoria { get; set; }
        public bool ProduzidaZonaFrancaManaus { get; set; }

        private string _cnae = string.Empty;

        public string Cnae
        {
            get => _cnae;
            set => _cnae = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts as an empty List, so Produtos can be enumerated right away. The setter stores
        /// whatever IEnumerable it is given by reference; if that is a lazy query, it is
        /// re-evaluated each time Produtos is enumerated.
        /// </summary>
        private IEnumerable<ConsultaProdutoIMendesDto> _produtos = new List<ConsultaProdutoIMendesDto>();

        public IEnumerable<ConsultaProdutoIMendesDto> Produtos
        {
            get => _produtos;
            set => _produtos = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool SanearProdutosSemCodigoBarras { get; set; }

        private string _email = string.Empty;

        public string Email
        {
            get => _email;
            set => _email = value ?? throw new ArgumentNullException(nameof(value));
        }

        public bool SubstituicaoTributaria { get; set; }
        public bool FabricacaoPropria { get; set; }
    }
}
