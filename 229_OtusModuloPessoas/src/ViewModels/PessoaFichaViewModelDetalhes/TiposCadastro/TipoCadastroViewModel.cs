/*
 * Groups the client, supplier and carrier sections of a PessoaDto. The constructor builds each
 * section from its part of the DTO and subscribes to its SelecionouEvent. Any toggle then does
 * three things: it recomputes ExigeEnderecoPrincipal, flips Selecionado, and raises
 * AlterouTipoClienteEvent with the client's state. ProjectedAsViewModel and AtualizarDto pass the
 * work on to the three sections. Dispose unsubscribes from them before disposing them.
 */
using System;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro
{
    public class TipoCadastroViewModel : ViewModelDtoBase<PessoaDto>
    {
        public event EventHandler<bool> AlterouTipoClienteEvent;

        public TipoCadastroViewModel(PessoaDto dto) : base(dto)
        {
            // The client section is the only one that also receives the person's Contas.
            Cliente = new ClienteViewModel(Dto.Cliente, Dto.Contas);
            Fornecedor = new FornecedorViewModel(Dto.Fornecedor);
            Transportadora = new TransportadoraViewModel(Dto.Transportadora);

            Cliente.SelecionouEvent += OnSelecionouEvent;
            Fornecedor.SelecionouEvent += OnSelecionouEvent;
            Transportadora.SelecionouEvent += OnSelecionouEvent;
        }

        public ClienteViewModel Cliente
        {
            get { return GetProperty(() => Cliente); }
            set { SetProperty(() => Cliente, value); }
        }

        public FornecedorViewModel Fornecedor
        {
            get { return GetProperty(() => Fornecedor); }
            set { SetProperty(() => Fornecedor, value); }
        }

        public TransportadoraViewModel Transportadora
        {
            get { return GetProperty(() => Transportadora); }
            set { SetProperty(() => Transportadora, value); }
        }

        public bool ExigeEnderecoPrincipal
        {
            get { return GetProperty(() => ExigeEnderecoPrincipal); }
            set { SetProperty(() => ExigeEnderecoPrincipal, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public bool MostrarTaxasFichaViewModel
        {
            get { return GetProperty(() => MostrarTaxasFichaViewModel); }
            set { SetProperty(() => MostrarTaxasFichaViewModel, value); }
        }
        
        public TaxaFichaViewModel TaxaFichaViewModel
        {
            get { return GetProperty(() => TaxaFichaViewModel); }
            set { SetProperty(() => TaxaFichaViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The base is not called here; loading happens only inside the three sections.
            Cliente.ProjectedAsViewModel();
            Fornecedor.ProjectedAsViewModel();
            Transportadora.ProjectedAsViewModel();
        }

        protected void OnSelecionouEvent(object sender, EventArgs e)
        {
            // A main address is required as soon as any of the three roles is selected. For
            // example, if only Transportadora is selected the result is true, and if none is
            // selected it is false.
            ExigeEnderecoPrincipal = VerificarEnderecoPrincipal();
            // This flips on every child event, whichever section raised it and in whichever
            // direction.
            Selecionado = !Selecionado;
            // The argument is always the client's selection, even when the supplier or the carrier
            // raised the event.
            OnAlterouTipoClienteEvent(Cliente.Selecionado);
        }

        protected virtual bool VerificarEnderecoPrincipal()
        {
            return Cliente.Selecionado || Fornecedor.Selecionado || Transportadora.Selecionado;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;
            // Any dto that is not a PessoaDto is left untouched.
            if(HelperObject.IsNull(pessoaDto)) return;

            // Each section overwrites its own property on the same pessoaDto, in the order
            // supplier, client, carrier.
            Fornecedor.AtualizarDto(ref pessoaDto);
            Cliente.AtualizarDto(ref pessoaDto);
            Transportadora.AtualizarDto(ref pessoaDto);

            base.AtualizarDto(ref pessoaDto);
        }

        public override void Dispose()
        {
            // The handlers are removed before the children are disposed, so no callback reaches
            // this object afterwards.
            Cliente.SelecionouEvent -= OnSelecionouEvent;
            Fornecedor.SelecionouEvent -= OnSelecionouEvent;
            Transportadora.SelecionouEvent -= OnSelecionouEvent;

            Cliente.Dispose();
            Fornecedor.Dispose();
            Transportadora.Dispose();

            base.Dispose();
        }

        protected virtual void OnAlterouTipoClienteEvent(bool e)
        {
            AlterouTipoClienteEvent?.Invoke(this, e);
        }
    }
}
