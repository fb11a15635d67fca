/*
 * Edits one Terminal record. The constructor copies the terminal's description, IP and
 * automatic-product settings into bindable properties. It also fills five option lists:
 * microterminal brands, scale brands and scale models from enums, plus two fixed serial port
 * lists. Each list is given a predicate that matches the terminal's current value. Obter then
 * builds a new Terminal from the edited properties and each list's ItemSelecionado, while Cancelar
 * returns the original instance held in _terminal. Only Descricao and Ip carry Required
 * annotations.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Other.MicroTerminalService.Infraestrutura;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    public class TerminalFichaViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// Original terminal, kept so Cancelar can return it; nothing shown here modifies it.
        /// </summary>
        private readonly Terminal _terminal;

        public TerminalFichaViewModel(Terminal terminal)
        {
            _terminal = terminal;

            Descricao = terminal.Descricao;

            // Filled with name/value pairs from the FabricantesMicroTerminal enum, then given a
            // predicate comparing each pair's Value with the stored Marca.
            Marcas = new Lista<System.Collections.Generic.KeyValuePair<string, FabricantesMicroTerminal>>();
            Marcas.Adicionar(HelperEnum.ObterParDeValores<FabricantesMicroTerminal>());
            Marcas.Posicionar(x => x.Value == terminal.Marca);

            Ip = terminal.Ip;
            SolicitarVendedorGarcom = terminal.SolicitarVendedorGarcom;
            UtilizarProdutoAutomatico = terminal.UtilizarProdutoAutomatico;
            CodigoInternoProdutoAutomatico = terminal.CodigoInternoProdutoAutomatico;
            FinalizarProdutoAutomatico = terminal.FinalizarProdutoAutomatico;

            MarcasBalanca = new Lista<System.Collections.Generic.KeyValuePair<string, Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Marcas>>();
            MarcasBalanca.Adicionar(HelperEnum.ObterParDeValores<Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Marcas>());
            MarcasBalanca.Posicionar(x => x.Value == terminal.MarcaBalanca);

            ModelosBalanca = new Lista<System.Collections.Generic.KeyValuePair<string, Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Modelos>>();
            ModelosBalanca.Adicionar(HelperEnum.ObterParDeValores<Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Modelos>());
            ModelosBalanca.Posicionar(x => x.Value == terminal.ModeloBalanca);

            // These are fixed choices with "Nenhuma" first. The predicate uses Contains rather
            // than equality, so an entry matches when it contains the stored port text; for
            // example, a stored "COM2" matches the entry "COM2".
            PortasBalanca = new Lista<string>();
            PortasBalanca.Adicionar(new[] { "Nenhuma", "COM1", "COM2", "COM3", "COM4" });
            PortasBalanca.Posicionar(x => x.Contains(terminal.PortaBalanca));

            PortasLeitor = new Lista<string>();
            PortasLeitor.Adicionar(new[] { "Nenhuma", "COM1", "COM2", "COM3", "COM4" });
            PortasLeitor.Posicionar(x => x.Contains(terminal.PortaLeitor));
        }

        /// <summary>
        /// With AllowEmptyStrings false, an empty or whitespace-only Descricao fails this check.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        /// <summary>
        /// Plain auto-property, not routed through GetProperty/SetProperty like the scalar fields
        /// above.
        /// </summary>
        public Lista<System.Collections.Generic.KeyValuePair<string, FabricantesMicroTerminal>> Marcas { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'IP' é obrigatório.")]
        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public bool SolicitarVendedorGarcom
        {
            get { return GetProperty(() => SolicitarVendedorGarcom); }
            set { SetProperty(() => SolicitarVendedorGarcom, value); }
        }

        public bool UtilizarProdutoAutomatico
        {
            get { return GetProperty(() => UtilizarProdutoAutomatico); }
            set { SetProperty(() => UtilizarProdutoAutomatico, value); }
        }

        /// <summary>
        /// Not marked Required, so it may stay empty even when UtilizarProdutoAutomatico is true.
        /// </summary>
        public string CodigoInternoProdutoAutomatico
        {
            get { return GetProperty(() => CodigoInternoProdutoAutomatico); }
            set { SetProperty(() => CodigoInternoProdutoAutomatico, value); }
        }

        public bool FinalizarProdutoAutomatico
        {
            get { return GetProperty(() => FinalizarProdutoAutomatico); }
            set { SetProperty(() => FinalizarProdutoAutomatico, value); }
        }

        public Lista<System.Collections.Generic.KeyValuePair<string, Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Marcas>> MarcasBalanca { get; set; }

        public Lista<System.Collections.Generic.KeyValuePair<string, Infrastructure.Crosscutting.Balanca.Types.BalancaTipo.Modelos>> ModelosBalanca { get; set; }

        public Lista<string> PortasBalanca { get; set; }

        public Lista<string> PortasLeitor { get; set; }

        /// <summary>
        /// Discards edits by returning the untouched original; the edited values live only on this
        /// view model.
        /// </summary>
        public Terminal Cancelar()
        {
            return _terminal;
        }

        /// <summary>
        /// Arguments are positional: Descricao and Ip are both strings, so swapping them would
        /// still compile. The selected port strings, including "Nenhuma", pass through unchanged.
        /// </summary>
        public Terminal Obter()
        {
            return new Terminal(
                Descricao,
                Marcas.ItemSelecionado.Value,
                Ip,
                SolicitarVendedorGarcom,
                UtilizarProdutoAutomatico,
                FinalizarProdutoAutomatico,
                CodigoInternoProdutoAutomatico,
                MarcasBalanca.ItemSelecionado.Value,
                ModelosBalanca.ItemSelecionado.Value,
                PortasBalanca.ItemSelecionado,
                PortasLeitor.ItemSelecionado
            );
        }
    }
}
